/*
 * Only exposes a public RewardVisible integer; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Audio;
using UnityEngine.UI;

public class rewardAds : MonoBehaviour
{
    public int RewardVisible;
    void Start()
    { }
    void Update()
    { }
}
