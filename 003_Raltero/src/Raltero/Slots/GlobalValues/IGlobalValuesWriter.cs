/*
 * Writes a global value by string ID, with one setter for each GlobalValueType, mirroring the
 * getters of IGlobalValuesReader.
 */
namespace Raltero.Slots.GlobalValues {

    public interface IGlobalValuesWriter
    {
        void SetBool(string valueID, bool value);

        void SetInt(string valueID, int value);

        void SetFloat(string valueID, float value);

        void SetString(string valueID, string value);
    }
}
