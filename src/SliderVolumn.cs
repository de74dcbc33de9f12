/*
 * Passes each new slider value straight to AudioContainer.SetVolumn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderVolumn: BaseSlider
{
    protected override void OnChanged(float newValue)
    {
        AudioContainer.SetVolumn(newValue);
    }
}
