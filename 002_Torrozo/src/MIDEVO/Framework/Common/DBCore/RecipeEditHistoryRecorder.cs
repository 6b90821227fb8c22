/*
 * Writes each recipe edit as one new row of recipe_edit_history through DB.Insert, one row per
 * call.
 */
using System;
using Torrozo.Core.RT.DBCore;

namespace MIDEVO.Framework.Common.DBCore
{
    /// <summary>
    /// One edit of a recipe, as the recipe editor reports it.
    /// </summary>
    [Serializable]
    public class RecipeHistory
    {
        public string RecipeName { get; set; }
        public string Chamber { get; set; }
        public string UserName { get; set; }
        public DateTime EditTime { get; set; }
        public string Description { get; set; }
    }

    public class RecipeEditHistoryRecorder
    {
        public static void SaveRecipeHistory(RecipeHistory history)
        {
            // The five values follow the column list in order, @p0 to @p4; reorder the columns and
            // the values together, or fields land in the wrong column.
            DB.Insert("INSERT INTO recipe_edit_history (recipe_name, chamber, user_name, edit_time, description) VALUES (@p0, @p1, @p2, @p3, @p4)",
                history.RecipeName, history.Chamber, history.UserName, history.EditTime, history.Description);
        }
    }
}
