/*
 * Holds one sublobby machine's product, unlock level and owned/unlocked flags, and orders machines
 * for display. Owned machines come first, then lower unlock levels, then the product's sort order,
 * and last the game id compared after lowercasing.
 */
using Frame.Purchases;
using Raltero.Modules.Rewards;
using System;


namespace Raltero.Modules.Sublobby
{
    public class SublobbyMachineDataModel : ISublobbyMachineDataModel, IComparable
    {
        public GameMachineRewardProduct Product { get; private set; }
        public bool Owned { get; set; }
        public int UnlockLevel { get; private set; }
        public bool Unlocked { get; set; }

        public SublobbyMachineDataModel(
            GameMachineRewardProduct product, int unlockLevel, bool owned, bool unlocked)
        {
            this.Product = product;
            this.UnlockLevel = unlockLevel;
            this.Owned = owned;
            this.Unlocked = unlocked;
        }

        // sort if is owned first, then sort by unlock level and last by sort order
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for a non-null object of another type. A null
            // argument casts to null and gets 1, so this instance sorts after it.
            var machine = (SublobbyMachineDataModel)obj;
            if (machine == null)
            {
                return 1;
            }

            if (Owned != machine.Owned)
            {
                // bool.CompareTo puts false before true, so negating it makes an owned machine
                // compare as smaller and come first. For example, owned against not owned gives 1
                // * -1 = -1.
                return Owned.CompareTo(machine.Owned) * -1;
            }

            if (UnlockLevel != machine.UnlockLevel)
            {
                return UnlockLevel.CompareTo(machine.UnlockLevel);
            }

            if (Product.SortOrder != machine.Product.SortOrder)
            {
                return Product.SortOrder.CompareTo(machine.Product.SortOrder);
            }

            return Product.GameId.ToLower().CompareTo(machine.Product.GameId.ToLower());
        }
    }
}
