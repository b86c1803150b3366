/*
 * Sets the yellow bar's x scale to a fraction clamped to the range 0 to 1, so 0.5 draws it at half
 * width.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPBar : MonoBehaviour 
{
    public RectTransform yellowBar;
    
    public void setValue(float val)
    {
        if(val < 0)
        {
            val = 0;
        }

        if (val > 1)
        {
            val = 1;
        }

        yellowBar.localScale = new Vector3(val, 1, 1);
    }
}
