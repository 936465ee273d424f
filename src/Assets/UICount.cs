/*
 * Shows the count of correct presses as Bonds:n. A static instance set in Awake gives access to
 * it, and it moves to a fixed position when asked.
 */
using UnityEngine;
using UnityEngine.UI;


public class UICount : MonoBehaviour
{

    public Text text;
    public int numberOfPair;
    private static UICount m_instance;
    public void Awake()
    {
        m_instance = this;
    }
    public static UICount GetIntance()
    {
        return m_instance;
    }
    public void updateCount()
    {
        numberOfPair++;
        text.text = "Bonds:" + numberOfPair.ToString();
    }

    public void cleanText()
    {
        text.text = string.Empty;
    }

    public void SetPosition()
    {
        gameObject.GetComponent<RectTransform>().localPosition = new Vector3(187,-20,0);

    }
}
