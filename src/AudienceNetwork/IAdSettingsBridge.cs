/*
 * Contract for ad settings: test devices, URL prefix, the child-directed flag and fetching a
 * bidder token.
 */
using UnityEngine;

namespace AudienceNetwork
{
  interface IAdSettingsBridge
  {
    void addTestDevice(string deviceID);

    void setUrlPrefix(string urlPrefix);

    void setIsChildDirected(bool childDirected);

    string getBidderToken();
  }
}
