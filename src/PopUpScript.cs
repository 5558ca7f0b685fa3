/*
 * Shows a floating popup of a kind icon and, for non-zero kinds, the value's digits, delayed by
 * how many popups exist so they rise one after another before being destroyed.
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour
{
    public float PopSpeedPerSec;
    public float WaitTime;

    public GameObject KindSprite;
    public GameObject ValueSprite;

    void Start()
    {
        // Attaches the popup to PopUpPoint at that point's origin.
        transform.parent = GameObject.Find("PopUpPoint").transform;
        transform.localPosition = Vector3.zero;
    }

    public void setValue(int iKind, int iValue)
    {
        GameObject[] PopUps = GameObject.FindGameObjectsWithTag("PopUp");

        // One second of delay per PopUp-tagged object beyond one: with three, it waits 2 seconds,
        // then rises, and is destroyed at 3.2 seconds.
        WaitTime = 1.0f * (PopUps.Length - 1);
        Destroy(this.gameObject, WaitTime + 1.2f);
        WaitTime += Time.time;

        GameObject newSp = Instantiate(KindSprite) as GameObject;
        newSp.transform.parent = this.gameObject.transform;
        newSp.GetComponent<PackedSprite>().PlayAnim(iKind);

        if (0 == iKind)
        {
            return;
        }

        // Each decimal digit gets its own sprite, 0.25 units apart on world x; 125 gives sprites
        // 1, 2 and 5.
        string buff = "" + iValue;
        for (int i = 0; i < buff.Length; i++)
        {
            newSp = Instantiate(ValueSprite) as GameObject;
            newSp.transform.parent = this.gameObject.transform;
            newSp.GetComponent<PackedSprite>().PlayAnim(int.Parse(buff.Substring(i, 1)));
            newSp.transform.position = new Vector3(i * 0.25f, 0, 0);
        }
    }

    void Update()
    {
        if (Time.time > WaitTime)
        {
            Vector3 Buffer = this.gameObject.transform.position;
            Buffer.y = Buffer.y + Time.deltaTime * PopSpeedPerSec;
            this.gameObject.transform.position = Buffer;

        }
    }
}
