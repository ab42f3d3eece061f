/*
 * Fades in the death screen. startFadeIn activates each child and sets its speed. Every element
 * whose name does not start with 'd' then adds alpha to its Text (for names starting with 'T') or
 * to its Image.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class deathUIBehav : MonoBehaviour
{
    public float fadingSpeed;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha rises by 0.2 × fadingSpeed per frame, so at speed 1 an element goes from
        // transparent to opaque in five frames.
        if (gameObject.name[0] != 'd')
        {
            if (gameObject.name[0] == 'T')
            {
                GetComponent<Text>().color = GetComponent<Text>().color + new Color(0, 0, 0, .2f * fadingSpeed);
            }
            else
                GetComponent<Image>().color = GetComponent<Image>().color + new Color(0, 0, 0, .2f * fadingSpeed);

        }
    }

    public void startFadeIn()
    {
        foreach (RectTransform childTrans in GetComponent<RectTransform>())
        {
            childTrans.gameObject.SetActive(true);
            childTrans.gameObject.GetComponent<deathUIBehav>().fadingSpeed = 1;
        }
    }

    public void fadeOut(  )
    {
    }

    private void disable()
    {
        this.gameObject.SetActive(false);
    }
}
