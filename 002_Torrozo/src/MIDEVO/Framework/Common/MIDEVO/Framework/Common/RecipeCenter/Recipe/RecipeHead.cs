/*
 * Holds three recipe header values (purge count, chamber type and version), all kept as strings.
 */
namespace MIDEVO.Framework.Common.MIDEVO.Framework.Common.RecipeCenter.Recipe
{
    public  class RecipeHead
    {
        public string ProcessPurgeCount { get; set; }
        public string RecipeChamberType { get; set; }
        public string RecipeVersion { get; set; }
    }
}
