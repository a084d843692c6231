/*
 * Parses a JSON string and takes a callback for the resulting MathModelVO.
 */
namespace Raltero.Slots.MathModel {
    using System;

    public interface IMathModelParser {
        void Parse(string json, Action<MathModelVO> onCompleted);
    }
}
