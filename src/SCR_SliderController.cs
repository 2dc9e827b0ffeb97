/*
 * Maps handleValue 0–100 onto a half-circle gauge. For example, 50 gives fill 0.25 and turns the
 * handle -90 degrees.
 */
using UnityEngine;
using UnityEngine.UI;


public class SCR_SliderController : MonoBehaviour
{

    public Image bar;
    public RectTransform handle;
    public float handleValue;

    void Update()
    {
        HealthChange(handleValue);
    }

    void HealthChange(float _handleValue)
    {
        float fillAmount = _handleValue / 100f * 180f / 360f;
        bar.fillAmount = fillAmount;

        float angle = fillAmount * 360f;
        handle.localEulerAngles = new Vector3(0f, 0f, -angle);
    }
}
