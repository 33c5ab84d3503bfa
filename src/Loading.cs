/*
 * Start begins loading the scene at build index 1 in the background and holds the operation in
 * async until it finishes. Model lists three model kinds.
 */
using UnityEngine;
using System.Collections;

public enum Model
{
  Ghost20,
  FireTower,
  BlackHole,
}

public class Loading : MonoBehaviour {

  public Transform[] loadSprite;
  int index;
  AsyncOperation async;

  void Start()
  {
    StartCoroutine(Load());
  }

  IEnumerator Load()
  {
    async = Application.LoadLevelAsync(1);
    yield return async;
    async = null;
  }
  void OnDestroy()
  {

  }
}
