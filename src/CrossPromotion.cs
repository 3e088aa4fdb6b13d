/*
 * Fills a cross-promotion panel from a downloaded XML list, then plays its show animation. Start
 * runs two coroutines side by side: a connectivity check leading to Begin, which fetches the list
 * or a bundled copy, parses it, downloads an icon and sets the title; and a countdown that
 * abandons a slow icon download. Both routes end by playing the cross-promotion state, and they
 * share the internetOn and isPictureDownloaded flags.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour
{
    public RawImage appImage;
    public Text appNameText;
    public GameObject[] crossPromoObjects;
    public Animator crossPromoAnimator;
    public Animator logoAnimator;

    private string url;
    private string xmlText;
    private TextAsset xmlAsset;
    private bool internetOn;
    private bool isPictureDownloaded;
    private string packageName;
    private int crossPromoStateHash;
    private WWW www;
    /// <summary>
    /// Counting down from 3 while the value is at least 0 gives four one-second waits, so
    /// UpdateCoroutine gives up on the icon after about four seconds.
    /// </summary>
    private float timeCross = 3;

    // Use this for initialization
    void Start()
    {
        crossPromoStateHash = Animator.StringToHash("Base Layer.CrosPromotion");

        StartCoroutine(CheckInternetConnection(www));
        StartCoroutine(UpdateCoroutine());

    }

    /// <summary>
    /// Runs after the countdown and acts only when the device is online with the icon still
    /// pending. A connectivity check that has not finished leaves internetOn false, so nothing
    /// happens here, and offline runs are handled by Begin.
    /// </summary>
    IEnumerator UpdateCoroutine()
    {
        while (timeCross >= 0)
        {

            Debug.LogError("UNITY: timeCross u Update korutini: " + timeCross);
            yield return new WaitForSeconds(1f);
            timeCross--;
        }

        Debug.LogError("UNITY: UpdateCoroutine");

        if (!isPictureDownloaded && internetOn)
        {
            Debug.LogError("UNITY: if (!isPictureDownloaded && internetOn)");

            // Stops the list download or the running parse, so no icon is assigned later.
            StopAllCoroutines();

            for (int i = 0; i < crossPromoObjects.Length; i++)
            {
                if (crossPromoObjects[i].activeSelf == true)
                {
                    crossPromoObjects[i].SetActive(false);
                }
            }

            crossPromoAnimator.Play(crossPromoStateHash, -1, 0f);
        }
    }

    /// <summary>
    /// Any error on a request to a fixed public address marks the device offline; Begin is started
    /// either way and branches on the result.
    /// </summary>
    IEnumerator CheckInternetConnection(WWW www)
    {
        url = "https://www.google.com/";
        www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            internetOn = false;
        }
        else
        {
            internetOn = true;
        }

        StartCoroutine(Begin(www));
    }

    /// <summary>
    /// Online: waits for the promotion list, falls back to the copy under Resources when the
    /// request reports an error, then parses it. Offline: hides every active promo object and lets
    /// the panel play after the logo animation.
    /// </summary>
    IEnumerator Begin(WWW www)
    {
        if (internetOn)
        {

            url = "http://promo.example/content/LiveWallpapersAndBackgrounds/cross_promotion_hidden_objects.xml";
            www = new WWW(url);
            while (!www.isDone)
            {
                yield return null;
            }

            yield return www;

            if (www.error == null)
            {
                print("www.error == null");
                xmlText = www.text;
            }
            else
            {
                print("www.error != null; " + www.error);
                xmlAsset = (TextAsset)Resources.Load("XML/CrossPromotion/cross_promotion_hidden_objects");
                xmlText = xmlAsset.text;
            }

            StartCoroutine(ParseXmlElements());
        }

        else
        {
            print("!internetOn");    // Nema interneta

            for (int i = 0; i < crossPromoObjects.Length; i++)
            {
                if (crossPromoObjects[i].activeSelf == true)
                {
                    crossPromoObjects[i].SetActive(false);
                }
            }

            StartCoroutine(WaitForAnimationToEnd());
        }
    }

    /// <summary>
    /// Polls every 0.1 s until layer 0 of the logo animator reaches normalizedTime 1, the end of
    /// its first pass, then restarts the panel state from time 0.
    /// </summary>
    IEnumerator WaitForAnimationToEnd()
    {
        while (logoAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return new WaitForSeconds(0.1f);
        }

        crossPromoAnimator.Play(crossPromoStateHash, -1, 0f);
    }

    /// <summary>
    /// Uses only the second child element of the list root (index 1), so the list needs at least
    /// two children; that element gives the icon link, package name and titles.
    /// </summary>
    IEnumerator ParseXmlElements()
    {
        // Za parsiranje xml-a
        XElement xmlNov = XElement.Parse(xmlText);
        IEnumerable<XElement> xmls = xmlNov.Elements();

        // Ovde se preuzimaju slike sa interneta
        WWW newWww = new WWW(xmls.ElementAt(1).Attribute("gameIconLink").Value);
        yield return newWww;
        // Set as soon as the icon request finishes, whether or not it succeeded, which keeps the
        // countdown from hiding the panel.
        isPictureDownloaded = true; 

        // Ucitaj sliku u cross promo field
        appImage.texture = newWww.texture;

        packageName = xmls.ElementAt(1).Attribute("packageName").Value;


        SetAppNameText(xmls);

        StartCoroutine(WaitForAnimationToEnd());

        // Logs //
        Debug.Log("Ukupno ima " + xmls.Count() + " xml elemenata u crooss promo");
    }

    /// <summary>
    /// Picks the gameTitle attribute matching the chosen language code, for example "_ger" reads
    /// attribute "ger"; any unlisted code falls back to "eng".
    /// </summary>
    void SetAppNameText(IEnumerable<XElement> xmls)
    {
        switch (LanguageManager.choosenLanguage)
        {
            case "_eng":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("eng").Value;
                break;
            case "_ger":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("ger").Value;
                break;
            case "_fra":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("fra").Value;
                break;
            case "_ita":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("ita").Value;
                break;
            case "_esp":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("esp").Value;
                break;
            case "_por":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("por").Value;
                break;
            case "_tur":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("tur").Value;
                break;
            case "_srb":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("srb").Value;
                break;
            case "_rus":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("rus").Value;
                break;
            case "_pol":
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("pol").Value;
                break;
            default:
                appNameText.text = xmls.ElementAt(1).Element("gameTitle").Attribute("eng").Value;
                break;
        }
    }

    // Open link
    public void OpenLink()
    {
        Debug.LogError("market://details?id=: " + packageName);
        Application.OpenURL("market://details?id=" + packageName);
    }

}
