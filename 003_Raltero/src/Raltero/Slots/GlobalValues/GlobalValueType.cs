/*
 * Lists the four value kinds that IGlobalValuesReader and IGlobalValuesWriter handle.
 */
namespace Raltero.Slots.GlobalValues {
    
    public enum GlobalValueType
    {
        Bool,
        Int,
        Float,
        String
    }
}
