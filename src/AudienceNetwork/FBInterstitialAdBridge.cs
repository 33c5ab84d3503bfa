/*
 * Interstitial ad callback types; the internal variants also receive an integer unique id before
 * any error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBInterstitialAdBridgeCallback();

  public delegate void FBInterstitialAdBridgeErrorCallback(string error);

  delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);

  delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
