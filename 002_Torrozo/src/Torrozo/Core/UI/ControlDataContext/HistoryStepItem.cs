/*
 * Plain record of one recipe step in history: start and end times, an integer hold time, and the
 * recipe id and step number as text.
 */
using System;

namespace Torrozo.Core.UI.ControlDataContext
{
    public class HistoryStepItem
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public int  StepHoldTime { get; set; }

        public string RecipeId { get; set; }

        public string StepNo { get; set; }

    }
}
