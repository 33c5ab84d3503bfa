/*
 * Native ad callback types in plain and error forms, each with an internal variant that takes an
 * int id.
 */
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBNativeAdBridgeCallback();

  public delegate void FBNativeAdBridgeErrorCallback(string error);

  delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

  delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}
