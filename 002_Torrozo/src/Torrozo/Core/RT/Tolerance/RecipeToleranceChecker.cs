/*
 * Checks live feedback values against per-signal warning and alarm bands built by ToleranceObject,
 * using a start, poll, end sequence. Start arms a stopwatch and takes the caller's list. Monitor
 * is then polled with one feedback per object, in the same order, and returns Failed only when a
 * flagged signal stays outside its alarm band for enough readings; otherwise it returns Running.
 * End resets the stopwatch and raises IsStable. In stable-type mode nothing is logged or failed,
 * and the checker only reports through IsStable whether the signals sit inside their warning
 * bands.
 */
using Torrozo.Core.RT.Log;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;
using Venus_Core;
using System.Linq.Expressions;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.RT.Tolerance
{
    public class RecipeToleranceChecker
    {
        /// <summary>
        /// Measures time since Start; each object is checked only once this passes its DelayTime,
        /// or 500 ms in stable-type mode.
        /// </summary>
        private Stopwatch _stopwatch;
        /// <summary>
        /// Held by reference, so WarningFlag and AlarmCounter changes land on the caller's objects
        /// and persist between Monitor calls; while it is null before Start, Monitor just returns
        /// Running.
        /// </summary>
        private List<ToleranceObject> _toleranceObjects;
        private string _Module;
        /// <summary>
        /// When true, flags are cleared on every pass, nothing is logged and Monitor never fails,
        /// so only IsStable carries a result.
        /// </summary>
        bool _IsStableType;
        /// <summary>
        /// True before Start and after End; Start sets it false, and Monitor recomputes it only
        /// from objects already past their delay.
        /// </summary>
        public bool IsStable = true;
        public RecipeToleranceChecker(string module)
        {
            _stopwatch = new Stopwatch();
            _Module = module;
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        /// <param name="toleranceObjects"></param>
        
        public void Start(List<ToleranceObject> toleranceObjects, bool isStableType)
        {
            // Restart zeroes and starts the stopwatch so delays count from this call; the objects'
            // flags and counters are not reset here, so reused objects keep their earlier state.
            _stopwatch.Restart();
            _toleranceObjects = toleranceObjects;
            IsStable = false;
            _IsStableType = isStableType;
        }

        /// <summary>
        /// 状态监视
        /// </summary>
        /// <param name="feedBacks"></param>
        /// <returns></returns>
        public RState Monitor(params double[] feedBacks)
        {
            if (_toleranceObjects == null)
                return RState.Running;

            // Stays true once any object enters its warning band during this pass, so a later
            // in-band object cannot set IsStable back to true.
            bool anyUnstable = false;
            for (int i = 0; i < _toleranceObjects.Count; i++)
            {
                //判断时间是否超过延时时间
                if (_stopwatch.ElapsedMilliseconds > _toleranceObjects[i].DelayTime || _IsStableType && _stopwatch.ElapsedMilliseconds > 500)
                {
                    // Clearing both flags each pass makes stable-type checks judge every reading
                    // alone, and the alarm counter below is never reached because WarningFlag is
                    // false.
                    if(_IsStableType)
                    {
                        _toleranceObjects[i].AlarmFlag = false;
                        _toleranceObjects[i].WarningFlag = false;
                    }
                    //判断报警范围
                    if (feedBacks[i] < _toleranceObjects[i].AlarmMin || feedBacks[i] > _toleranceObjects[i].AlarmMax)//超出范围
                    {

                        // Counting only starts once a warning was flagged on an earlier pass; an
                        // unflagged object falls through to the warning check. For example, with
                        // AlarmTriggerCounter 1, the first reading beyond the alarm band sets
                        // WarningFlag, and the next such reading makes the counter 1 and returns
                        // Failed.
                        if ( _toleranceObjects[i].WarningFlag)//warning报警超出了
                        {
                            _toleranceObjects[i].AlarmCounter += 1;
                            if (!_IsStableType && _toleranceObjects[i].AlarmCounter == _toleranceObjects[i].AlarmTriggerCounter)
                            {
                                LOG.Write(eEvent.ERR_ATM_ROBOT_VAC_CHECK_TOLERANCE_ALARM, _Module, $"{_toleranceObjects[i].Name}:Current Value:{feedBacks[i]},Over Range {_toleranceObjects[i].AlarmMin}⁓{_toleranceObjects[i].AlarmMax}");
                                return RState.Failed;
                            }
                            // Skips the counter reset below, so the count builds across
                            // consecutive out-of-alarm readings.
                            continue;
                        }
                     
                    }
                    // An unflagged out-of-alarm reading also reaches this check. The first time an
                    // object is out of band, it is marked flagged and unstable, and a warning is
                    // logged outside stable-type mode. Once an object is flagged, such readings
                    // fall through to the reset.
                    if (feedBacks[i] < _toleranceObjects[i].WarningMin || feedBacks[i] > _toleranceObjects[i].WarningMax)
                    {
                        if (!_toleranceObjects[i].WarningFlag)
                        {
                            IsStable = false;
                            anyUnstable = true;
                            _toleranceObjects[i].WarningFlag = true;
                            if (!_IsStableType)
                            {
                                LOG.Write(eEvent.ERR_ATM_ROBOT_VAC_CHECK_TOLERANCE_WARNING, _Module, $"{_toleranceObjects[i].Name}:Current Value:{feedBacks[i]},Over Range {_toleranceObjects[i].WarningMin}⁓{_toleranceObjects[i].WarningMax}");
                            }
                            continue;
                        }

                    }

                    // Reached by in-band readings and by flagged readings between the warning and
                    // alarm bands, so any such reading ends an alarm streak.
                    _toleranceObjects[i].AlarmCounter = 0;
                    // If one object is out of band and another in band, IsStable ends the pass
                    // false; if both are in band, it ends true.
                    IsStable = !anyUnstable;

                }
            }

            // Running only means no alarm streak completed this pass; ending the check is left to
            // the caller.
            return RState.Running;
        }
        /// <summary>
        /// 终止状态
        /// </summary>
        public void End()
        {
            IsStable = true;
            // Reset stops the stopwatch at zero, while the object list stays assigned.
            _stopwatch.Reset();
        }


    }

    /// <summary>
    /// Per-signal limits: symmetric warning and alarm bands around SetPoint, plus the delay and
    /// streak length that Monitor uses; the flags and counter are state written by Monitor.
    /// </summary>
    public class ToleranceObject
    {
        public string Name { get; set; }
        /// <summary>
        /// 设定值
        /// </summary>
        public float SetPoint { get; set; }

        /// <summary>
        /// 警告范围
        /// </summary>
        public float WarningScale { get; set; }

        /// <summary>
        /// 报警范围
        /// </summary>
        public float AlarmScale { get; set; }

        /// <summary>
        /// 警告标识位
        /// </summary>
        public bool WarningFlag { get; set; }

        /// <summary>
        /// 报警标识位
        /// </summary>
        public bool AlarmFlag { get; set; }

        /// <summary>
        /// 开始检查延时时间，毫秒
        /// </summary>
        public int DelayTime { get; set; }

        /// <summary>
        /// 警告上限
        /// </summary>
        public float WarningMax { get; set; }

        /// <summary>
        /// 警告下限
        /// </summary>
        public float WarningMin { get; set; }

        /// <summary>
        /// 报警上限
        /// </summary>
        public float AlarmMax { get; set; }

        /// <summary>
        /// 报警下限
        /// </summary>
        public float AlarmMin { get;  set; }

        /// <summary>
        /// Counts consecutive out-of-alarm readings after a warning and returns to 0 on any reading
        /// back inside the alarm band.
        /// </summary>
        public int AlarmCounter { get; set; }

        public int AlarmTriggerCounter { get; set; }//若累加值达到此值，则报警。x超过x次报警

        public ToleranceObject(string name, float setPoint, float warningScale, float alarmScale, int delayTime, ToleranceMode toleranceMode, int alarmTriggerCounter = 1)
        {
            Name = name;
            SetPoint = setPoint;
            DelayTime = delayTime;
            // In percentage mode, setPoint 200 with warning 5 and alarm 10 gives WarningScale 10
            // and AlarmScale 20, so the bands are 190 to 210 and 180 to 220; otherwise the scales
            // are used as absolute widths.
            if (toleranceMode == ToleranceMode.Percentage)
            {
                WarningScale = SetPoint * warningScale / 100;
                AlarmScale = SetPoint * alarmScale / 100;
            }
            else
            {
                WarningScale = warningScale;
                AlarmScale = alarmScale;
            }
            WarningMax = setPoint + WarningScale;
            WarningMin = setPoint - WarningScale;
            AlarmMax = setPoint + AlarmScale;
            AlarmMin = setPoint - AlarmScale;
            AlarmTriggerCounter = alarmTriggerCounter;
        }


    }
}
