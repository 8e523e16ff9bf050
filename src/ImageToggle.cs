/*
 * Shows exactly one of two images for a boolean state; Set assigns it and Toggle flips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageToggle : MonoBehaviour
{
    bool m_State;
    public Image OnImage;
    public Image OffImage;

    public void Toggle()
    {
        Set(!m_State);
    }

    public void Set(bool i_State)
    {
        m_State = i_State;

        OffImage.gameObject.SetActive(!m_State);
        OnImage.gameObject.SetActive(m_State);
    }
}
