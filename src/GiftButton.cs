/*
 * Grants one hint when pressed, if a HintManager instance exists.
 */
using UnityEngine;

public class GiftButton : MonoBehaviour
{
    public void ButtonPressed() {
        if (HintManager.Instance)
        {
            HintManager.Instance.GetHint(1);
        }
    }
}
