/*
 * The English texts of the recipe file messages, held as fixed strings. Texts with {0} or {1} are
 * format strings, and formatting one with fewer arguments than its highest placeholder throws
 * FormatException.
 */
using System.Globalization;

namespace MIDEVO.Framework.Common.Properties
{
    /// <summary>
    /// The texts of this library's messages. English is the one culture held; Culture records the
    /// culture CultureSupported selected.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Nothing here reads Culture, so every text stays English whatever it holds.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string RecipeFileManager_CreateFolder_RecipeFolder0CreateFailed => "Create recipe folder {0} failed";
        public static string RecipeFileManager_CreateFolder_RecipeFolder0Created => "Recipe folder {0} created";
        public static string RecipeFileManager_DeleteFolder_RecipeFolder0DeleteSucceeded => "Recipe folder {0} deleted";
        public static string RecipeFileManager_DeleteRecipe_RecipeFile0DeleteFailed => "Delete recipe file {0} failed";
        public static string RecipeFileManager_DeleteRecipe_RecipeFile0DeleteSucceeded => "Recipe file {0} deleted";
        /// <summary>
        /// Formats with two arguments, {0} and then {1}, as do the other rename texts except the
        /// one for an existing file.
        /// </summary>
        public static string RecipeFileManager_RenameFolder_RecipeFolder0RenameFailed => "Rename recipe folder {0} to {1} failed";
        public static string RecipeFileManager_RenameFolder_RecipeFolder0renamed => "Recipe folder {0} renamed to {1}";
        /// <summary>
        /// Only {0} appears here, so this rename text formats with one argument.
        /// </summary>
        public static string RecipeFileManager_RenameRecipe_RecipeFile0FileExisted => "Recipe file {0} not renamed: a file of the new name exists";
        public static string RecipeFileManager_RenameRecipe_RecipeFile0RenameFailed => "Rename recipe file {0} to {1} failed";
        public static string RecipeFileManager_RenameRecipe_RecipeFile0Renamed => "Recipe file {0} renamed to {1}";
        public static string RecipeFileManager_SaveAsRecipe_RecipeFile0savefailed => "Save as recipe file {0} failed: the file exists";
        public static string RecipeFileManager_SaveRecipe_RecipeFile0SaveCompleted => "Recipe file {0} saved";
        public static string RecipeFileManager_SaveRecipe_RecipeFile0SaveFailed => "Save recipe file {0} failed";
        public static string RecipeFileManager_ValidateRecipe_XMLSchemaValidateFailed => "The file does not pass its XML schema";
    }
}
