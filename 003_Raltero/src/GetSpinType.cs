/*
 * Shows the "SpinType" integer from mainGame's Animator as text on this TextMeshPro, refreshed
 * every frame.
 */
using TMPro;
using UnityEngine;

public class GetSpinType : MonoBehaviour
{
   public GameObject mainGame;
   void Start()
   {
   }
   void Update()
   { 
      transform.GetComponent<TextMeshPro>().SetText(""+mainGame.GetComponent<Animator>().GetComponent<Animator>().GetInteger("SpinType"));
   }
}
