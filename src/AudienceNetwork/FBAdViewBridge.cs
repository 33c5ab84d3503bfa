/*
 * Ad view callback types: the public ones take nothing or an error string, and the internal ones
 * add an int id.
 */
using UnityEngine;

namespace AudienceNetwork
{
  public delegate void FBAdViewBridgeCallback();

  public delegate void FBAdViewBridgeErrorCallback(string error);

  delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);

  delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
