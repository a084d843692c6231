/*
 * Parses init data given as a string-keyed map of objects.
 */
namespace Raltero.Slots.MathModel {
    using System.Collections.Generic;

    public interface IInitParser {
        void ParseData(Dictionary<string, object> data);
    }
}
