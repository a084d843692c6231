/*
 * Forwards the free-spin count and completion callback to the view, which must have assigned
 * itself to View before Start is called.
 */
using Raltero.Slots.Services.SpinService.Data;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class FSCherryPickerPresenter:IFSCherryPickerPresenter
    {
        public FSCherryPickerView View { get; set; }
    
        public void Start(int noOfFreeSpin,System.Action onCompelete)
        {
             View.ActiavteCherryPicker(noOfFreeSpin,onCompelete);
        }
    }
}
