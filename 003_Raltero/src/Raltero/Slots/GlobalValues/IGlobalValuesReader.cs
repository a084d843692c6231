/*
 * Reads a global value by string ID as a bool, int, float or string, with one getter for each
 * GlobalValueType.
 */
namespace Raltero.Slots.GlobalValues {
    public interface IGlobalValuesReader
    {
        bool GetBool(string valueID);

        int GetInt(string valueID);

        float GetFloat(string valueID);

        string GetString(string valueID);
    }
}
