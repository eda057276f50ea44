using UnityEngine;

using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.RT;

using Facebook.Unity;

using UnityStandardAssets.ImageEffects;

using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

/// <summary>
/// This component does nothing; attaching it has no effect.
/// </summary>
public class justSpinIt : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
