/*
 * Shows a random background object on Awake and on each later call, hiding whichever one was shown
 * before.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    //variable
    [SerializeField] private GameObject[] backgrounds;
    [SerializeField] private GameObject preGameObject;

    private void Awake()
    {
        SetRandomBackground();
    }

    //methods
    public void SetRandomBackground()
    {
        preGameObject.SetActive(false);
        // The pick may repeat the current one.
        preGameObject = backgrounds[Random.Range(0,backgrounds.Length)];
        preGameObject.SetActive(true);
    }
}
