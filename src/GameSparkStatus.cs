/*
 * Declares a label field and an empty Awake, so it does nothing at runtime.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api;
using GameSparks.Core;

public class GameSparkStatus : MonoBehaviour
{
    UILabel GetLabel;

    void Awake()
    {

    }
}
