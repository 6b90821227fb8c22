namespace MIDEVO.Framework.Common.MIDEVO.Framework.Common.RecipeCenter.Recipe
{
    /// <summary>
    /// What ends a recipe step: its time, or a value reaching EndByValue.
    /// </summary>
    public enum EnumEndByCondition
    {
        ByTime,
        ByValue,
    }
}
