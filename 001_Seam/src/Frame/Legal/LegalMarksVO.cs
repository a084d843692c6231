/*
 * Carries one mutable flag for whether a user is from California, set through the property or the
 * one-argument constructor; the parameterless constructor leaves it false.
 */
using Newtonsoft.Json;

namespace Frame.Legal
{
    public class LegalMarksVO
    {

        private bool isFromCalifornia;

        public bool IsFromCalifornia { get => isFromCalifornia; set => isFromCalifornia = value; }

        /*
        * Constructor for LegalMarksVO
        */
        public LegalMarksVO()
        {
        }
        /*
        * Constructor for LegalMarksVO w/ param : bool IsFromCalifornia
        */
        public LegalMarksVO(bool IsFromCalifornia)
        {
            this.isFromCalifornia = IsFromCalifornia;
        }
    }
}
