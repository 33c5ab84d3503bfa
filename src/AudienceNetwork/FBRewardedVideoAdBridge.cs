/*
 * Rewarded video ad callback types: the public forms pass nothing or an error message, and the
 * internal forms pass an int id first.
 */
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBRewardedVideoAdBridgeCallback();

  public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

  delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);

  delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
}
