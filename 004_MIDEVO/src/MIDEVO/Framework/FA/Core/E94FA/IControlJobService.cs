using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary> Interface definition of ControlJob Service. </summary>
    public interface IControlJobService
    {
        /// <summary>
        ///To start a ControlJob.
        /// </summary>
        [DescriptionAttribute("To start a ControlJob.")]
        void CJStart([DescriptionAttribute("Indicate which job")]string CtrlJobID, [DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a ControlJob to pause.
        /// </summary>
        [DescriptionAttribute("To request a ControlJob to pause.")]
        void CJPause([DescriptionAttribute("Indicate which job")]string CtrlJobID, [DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a PAUSED ControlJob to go to the EXECUTING state.
        /// </summary>
        [DescriptionAttribute("To request a PAUSED ControlJob to go to the EXECUTING state.")]
        void CJResume([DescriptionAttribute("Indicate which job")]string CtrlJobID, [DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a ControlJob to be removed from the queue.
        /// </summary>
        [DescriptionAttribute("To request a ControlJob to be removed from the queue.")]
        void CJCancel([DescriptionAttribute("Indicate which job")]string CtrlJobID, Action Action, [DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a ControlJob to be deselected; it will no longer be the next job to run.
        /// </summary>
        [DescriptionAttribute("To request a ControlJob to be deselected; it will no longer be the next job to run.")]
        void CJDeselect([DescriptionAttribute("Indicate which job")]string CtrlJobID, [DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a ControlJob to stop. Used to discontinue a job without risk to the material.
        /// </summary>
        [DescriptionAttribute("To request a ControlJob to stop. Used to discontinue a job without risk to the material.")]
        void CJStop([DescriptionAttribute("Indicate which job")]string CtrlJobID, Action Action, [DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a ControlJob to abort. Used to discontinue a job on equipment that may be malfunctioning. Material is at risk when this command is issued.
        /// </summary>
        [DescriptionAttribute("To request a ControlJob to abort. Used to discontinue a job on equipment that may be malfunctioning. Material is at risk when this command is issued.")]
        void CJAbort([DescriptionAttribute("Indicate which job")]string CtrlJobID, Action Action,[DescriptionAttribute("Success or failure")]out Status Status);

        /// <summary>
        ///To request a particular ControlJob to be set as the next control job to be SELECT’ed.
        /// </summary>
        [DescriptionAttribute("To request a particular ControlJob to be set as the next control job to be SELECT’ed.")]
        void CJHOQ([DescriptionAttribute("Indicate which job")]string CtrlJobID, [DescriptionAttribute("Success or failure")]out Status Status);


    }
}
