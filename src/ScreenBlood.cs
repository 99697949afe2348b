/*
 * Shows blood splashes on screen from a fixed pool of images used in turn. CreateRandomBlood makes
 * the next image fully opaque with a random sprite, extra rotation, spawn point and size, plays a
 * clip and starts FadeAway. FadeAway waits two seconds and then lowers the image's alpha in small
 * steps. The pool index wraps around, so the oldest splash is reused once every image has been
 * shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class ScreenBlood : MonoBehaviour 
{
	public Sprite[] bloodSprites;
    public Image[] bloodImages;
    int index;
    public RectTransform[] spawnPositions;
    Vector3 startBloodPosition;
    Vector3 startBloodScale;
    public AudioClip[] bloodAudioClips;
    public float radiusX = 100f;
    public float radiusY = 50f;
    public float scaleValue = 0.3f;
    /// <summary>
    /// Holds one fade coroutine per image, indexed like bloodImages; Start sizes the array, so
    /// CreateRandomBlood must not run before Start.
    /// </summary>
    Coroutine[] fades;
   

	// Use this for initialization
	void Start () 
    {
        startBloodPosition = bloodImages[0].transform.position;
        // Only the first image's scale is recorded, and every image is sized relative to it.
        startBloodScale = bloodImages[0].transform.localScale;
        fades = new Coroutine[bloodImages.Length];
	}
	
    public void CreateRandomBlood()
    {
        Color color = bloodImages[index].color;
        color.a = 1;
        bloodImages[index].color = color;
        bloodImages[index].sprite = bloodSprites[Random.Range(0, bloodSprites.Length)];
        // Rotate adds to the current rotation instead of setting it, so a reused image turns
        // further each time.
        bloodImages[index].rectTransform.Rotate(Vector3.forward, Random.Range(0, 360));
        // Clips are picked by slot: with 5 images and 2 clips, slot 3 uses clip 1.
        audio.clip = bloodAudioClips[index % bloodAudioClips.Length];
        audio.Play();
        bloodImages[index].rectTransform.transform.position = spawnPositions[Random.Range(0, spawnPositions.Length)].position;
      
        // Example: with scaleValue 0.3 and a starting scale of 1, each image ends between 0.7 and
        // 1.3 on x and y.
        float scale = Random.Range(-scaleValue, scaleValue);
        bloodImages[index].transform.localScale = startBloodScale + new Vector3(scale,scale,0);

        // A reused image drops its earlier fade, so the new splash gets its full hold.
        if (fades[index] != null)
            StopCoroutine(fades[index]);
        fades[index] = StartCoroutine(FadeAway(index));
        index ++;
        if (index == bloodImages.Length)
            index = 0;
    }

    IEnumerator FadeAway(int index)
    {
        WaitForSeconds wait005sec = new WaitForSeconds(0.05f);
        yield return new WaitForSeconds(2);
        // The loop ends once alpha drops below zero, about 100 steps of 0.05 seconds, so roughly
        // five seconds after the two-second hold.
        while (bloodImages[index].color.a >= 0)
        {
            Color color = bloodImages[index].color;
            color.a -= 0.01f;
            bloodImages[index].color = color;
            yield return wait005sec;
        }
    }
}
