/*
 * Holds the state of the recipe being edited and of the step currently shown, publishes it as data
 * items, and moves through the steps in response to operations. Initialize registers a getter for
 * each property under "RecipeEdit" and binds six operation names to the private handlers, so it
 * must run before any of them can be invoked. SetRecipeSteps loads the (name, ID) list;
 * SetCurrentStepName, SetPreviousStep and SetNextStep then pick the current step from it by ID and
 * recompute the Previous/Next enable flags. Each handler returns true whatever its input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.DBCore;

namespace MIDEVO.Framework.Common.RecipeCenter
{
    public class RecipeEditManager : Singleton<RecipeEditManager>
    {
        public string CurrentRecipeName { get; set; }
        public int CurrentStepID { get; set; }
        public string CurrentStepName { get; set; }
        public bool IsEnablePrevious { get; set; }
        public bool IsEnableNext { get; set; }
        /// <summary>
        /// Each entry pairs a step name with its step ID; the navigation handlers look steps up by
        /// ID, not by position in the list.
        /// </summary>
        public List<Tuple<string, int>> StepNames { get; set; }

        public void Initialize()
        {
            // Each item gets a lambda that reads the property when it is called, so later
            // assignments are seen without registering again.
            DATA.Subscribe("RecipeEdit", "CurrentRecipeName", () => CurrentRecipeName, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe("RecipeEdit", "CurrentStepName", () => CurrentStepName, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe("RecipeEdit", "CurrentStepID", () => CurrentStepID, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe("RecipeEdit", "IsEnablePrevious", () => IsEnablePrevious, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe("RecipeEdit", "IsEnableNext", () => IsEnableNext, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe("RecipeEdit", "StepNames", () => StepNames, SubscriptionAttribute.FLAG.SaveDB);

            OP.Subscribe("SetCurrentRecipeName", SetCurrentRecipeName);
            OP.Subscribe("SetCurrentStepName", SetCurrentStepName);
            OP.Subscribe("SetRecipeSteps", SetRecipeSteps);
            OP.Subscribe("SetPreviousStep", SetPreviousStep);
            OP.Subscribe("SetNextStep", SetNextStep);
            OP.Subscribe("SetRecipeEditHistory", SetRecipeEditHistory);
        }

        /// <summary>
        /// Takes the first argument as a RecipeHistory and hands it to RecipeEditHistoryRecorder to
        /// save; a null or empty argument array saves nothing.
        /// </summary>
        private bool SetRecipeEditHistory(string arg1, object[] arg2)
        {
            if (arg2 != null && arg2.Count() > 0)
            {
                RecipeHistory recipeHistory = (RecipeHistory)arg2[0];
                RecipeEditHistoryRecorder.SaveRecipeHistory(recipeHistory);
            }

            return true;
        }

        private bool SetCurrentRecipeName(string arg1, object[] arg2)
        {
            if (arg2 != null && arg2.Count() > 0)
            {
                CurrentRecipeName = (string)arg2[0];
            }

            return true;
        }

        private bool SetCurrentStepName(string arg1, object[] arg2)
        {
            if (arg2 != null && arg2.Count() > 0)
            {
                // The first argument carries the step as a (name, ID) pair, and both the name and
                // the ID are taken from it.
                Tuple<string, int> item = arg2[0] as Tuple<string, int>;
                CurrentStepName = item.Item1;
                CurrentStepID = item.Item2;

                // 最后一个步骤一个步骤时, 此时(isEndNext为False， isEndPrevious为True, 否则为False)
                if (StepNames != null && StepNames.Count > 0)
                {
                    // A null or empty list leaves the flags as they were. With two or more steps,
                    // the ID is compared with the first and last entries' IDs: for IDs 0, 1, 2,
                    // selecting 0 gives Previous off and Next on, 1 gives both on, 2 gives
                    // Previous on and Next off.
                    if (StepNames.Count < 2)
                    {
                        IsEnablePrevious = false;
                        IsEnableNext = false;
                    }
                    else
                    {
                        if (StepNames[0].Item2 >= CurrentStepID)
                        {
                            IsEnablePrevious = false;
                            IsEnableNext = true;
                        }
                        else
                        {
                            if (StepNames[StepNames.Count - 1].Item2 <= CurrentStepID)
                            {
                                IsEnablePrevious = true;
                                IsEnableNext = false;
                            }
                            else
                            {
                                IsEnablePrevious = true;
                                IsEnableNext = true;
                            }
                        }
                    }
                }
            }

            return true;
        }


        private bool SetRecipeSteps(string arg1, object[] arg2)
        {
            if (arg2 != null && arg2.Count() > 0)
            {
                // A new list resets navigation to the start: fewer than two steps turns both flags
                // off, otherwise only Next is on. CurrentStepID and CurrentStepName are not
                // changed here.
                StepNames = (List<Tuple<string, int>>)arg2[0];
                if (StepNames == null || StepNames.Count < 2)
                {
                    IsEnablePrevious = false;
                    IsEnableNext = false;
                }
                else
                {
                    IsEnablePrevious = false;
                    IsEnableNext = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Searches downward from CurrentStepID - 1 to 0 for the nearest ID present in StepNames
        /// and makes it current; if no lower ID exists, the step and flags stay unchanged.
        /// </summary>
        private bool SetPreviousStep(string arg1, object[] arg2)
        {
            // 如果没有Step或只有一个Step时， 不能按Previous和Next
            if ((StepNames == null ) || (StepNames.Count<2))
            {
                IsEnablePrevious = false;
                IsEnableNext = false;
            }
            else
            {
                int sid = CurrentStepID - 1;

                while (sid > -1)
                {
                    // IDs may have gaps: with IDs 0, 2, 5 and current 5, IDs 4 and 3 are not
                    // found, then 2 is selected and both buttons stay enabled.
                    Tuple<string, int> item = StepNames.Where(x => x.Item2 == (sid)).FirstOrDefault();
                    if (item != null)
                    {
                        CurrentStepName = item.Item1;
                        CurrentStepID = item.Item2;                        
                        
                        // Previous is turned off only on reaching ID 0. Next is turned on in that
                        // case.
                        if (sid == 0)
                        {
                            IsEnablePrevious = false;
                            IsEnableNext = true;
                        }
                        else
                        {
                            IsEnablePrevious = true;
                            IsEnableNext = true;
                        }
                        break;
                    }

                    sid--;
                }
            }

            return true;
        }

        /// <summary>
        /// Searches upward from CurrentStepID + 1 for the nearest ID in StepNames, trying only IDs
        /// below StepNames.Count, so an entry whose ID is Count or more is never reached here; if
        /// nothing matches, state is unchanged.
        /// </summary>
        private bool SetNextStep(string arg1, object[] arg2)
        {
            if ((StepNames == null) || (StepNames.Count < 2))
            {
                IsEnablePrevious = false;
                IsEnableNext = false;
            }
            else
            {
                int sid = CurrentStepID + 1;

                // With IDs 0, 1, 2 (Count 3) and current 1, ID 2 is found and equals Count - 1, so
                // Next is turned off.
                while (sid < StepNames.Count)
                {
                    Tuple<string, int> item = StepNames.Where(x => x.Item2 == sid).FirstOrDefault();
                    if (item != null)
                    {
                        CurrentStepName = item.Item1;
                        CurrentStepID = item.Item2;

                        // Reaching ID Count-1 turns off only Next. Previous is turned on.
                        if (sid == StepNames.Count - 1)
                        {
                            IsEnableNext = false;
                            IsEnablePrevious = true;
                        }
                        else
                        {
                            IsEnablePrevious = true;
                            IsEnableNext = true;
                        }
                        break;
                    }

                    sid++;
                }
            }

            return true;
        }
    }
}
