/*
 * Immutable symbol description from the init response. The parameterless constructor leaves the
 * numbers at 0 and Name null, and the grid model's wild and scatter checks never match a null
 * name.
 */
namespace Raltero.Slots.MathModel.Pelvonia.VO
{
    public class High5SymbolVO
    {
        private int id;
        private int basicType;
        private string name;
        private int quantity;
        private int wildQuantity;

        public High5SymbolVO(int id, int basicType, string name, int quantity, int wildQuantity)
        {
            this.id = id;
            this.basicType = basicType;
            this.name = name;
            this.quantity = quantity;
            this.wildQuantity = wildQuantity;
        }

        public High5SymbolVO()
        {
        }

        public int BasicType => basicType;

        public int Id => id;

        public string Name => name;

        public int Quantity => quantity;

        public int WildQuantity => wildQuantity;
    }
}
