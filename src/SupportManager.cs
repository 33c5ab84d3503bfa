/*
 * Spawns timed support units when Q or W is pressed, shows them after a portal delay and retires
 * them when their time runs out. CallSupport checks game state, player health and whether the id
 * is already active, then hands off to CreateSupport. CreateSupport builds the units hidden, puts
 * a portal at each, queues that portal batch and schedules ShowSupport 0.8 s later. ShowSupport
 * takes the oldest batch, removes its portals and activates the units. Update counts each timer
 * down and hands expired ids to ClearSupport.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportManager : MonoBehaviour
{
    /// <summary>
    /// Support id to its spawned units; a key being present is what marks that support as active.
    /// </summary>
    private Dictionary<int, List<GameObject>> supports;

    /// <summary>
    /// One batch of portal objects per call, oldest first, so each delayed ShowSupport consumes the
    /// batch made by the matching CreateSupport.
    /// </summary>
    private List<List<GameObject>> portalList;

    private List<SupportInfo> supportInfos;

    /// <summary>
    /// Expired entries are gathered here and removed after the countdown loop, because removing
    /// inside the index loop would shift the list and skip the next entry.
    /// </summary>
    private List<SupportInfo> removeList;

    private void Start()
    {
        supports = new Dictionary<int, List<GameObject>>();
        portalList = new List<List<GameObject>>();
        supportInfos = new List<SupportInfo>();
        removeList = new List<SupportInfo>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            CallSupport(1);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            CallSupport(2);
        }

        for (var i = 0; i < supportInfos.Count; i++)
        {
            var info = supportInfos[i];
            info.Time -= Time.deltaTime;
            if (info.Time <= 0)
            {
                ClearSupport(info.ID);
                removeList.Add(info);
            }
        }

        foreach (var info in removeList)
        {
            supportInfos.Remove(info);
        }

        if (removeList.Count > 0)
        {
            removeList.Clear();
        }
    }

    private void CreateSupport(int id)
    {
        var supportInfo = SupportConfig.Instance.GetSupport(id);
        // Num from the config sets how many units (and portals) this call spawns.
        var num = supportInfo.Num;
        var playerPos = PlayerManager.playerTransform.position;
        var pList = new List<GameObject>();
        var aiList = new List<GameObject>();
        for (var i = 0; i < num; i++)
        {
            var go = ObjectBuffer.InstantiateObject(supportInfo.Index, Vector3.zero, Quaternion.identity);
            // Id 1 scatters units up to 10 units from the player on x and z, 10 to 25 high; id 2
            // puts them all at the player's ground position; any other id leaves them at the
            // origin.
            if (id == 1)
            {
                var x = playerPos.x + Random.Range(-10f, 10f);
                var z = playerPos.z + Random.Range(-10f, 10f);
                go.transform.position = new Vector3(x, Random.Range(10f, 25f), z);
            }
            else if (id == 2)
            {
                go.transform.position = new Vector3(playerPos.x, 0, playerPos.z);
            }
            var attribute = new UnitAttribute();
            attribute.InitData(supportInfo.ID, supportInfo.Blood, supportInfo.Damage, supportInfo.Speed);
            UtilsGame.AddAI(go, supportInfo.Model);
            var ai = go.GetComponent<BaseAI>();
            ai.Attribute = attribute;
            aiList.Add(go);

            // The portal's name carries the support id, which is how ShowSupport finds the
            // matching units later.
            var portal = ObjectBuffer.InstantiateObject(46, go.transform.position, Quaternion.identity);
            portal.name = id.ToString();
            pList.Add(portal);
            // The unit stays hidden until ShowSupport runs, so only its portal appears at first.
            go.SetActive(false);
        }
        portalList.Add(pList);
        supports.Add(id, aiList);
        // Each CreateSupport schedules exactly one ShowSupport, pairing with the one portal batch
        // it just queued.
        Invoke("ShowSupport", 0.8f);
        // This separate timer entry, not the spawned units, decides when ClearSupport runs.
        var info = new SupportInfo();
        info.ID = id;
        info.Time = supportInfo.Time;
        supportInfos.Add(info);
    }

    private void ShowSupport()
    {
        // The id is read from the first portal's name; all portals in a batch share it.
        var id = -1;
        if (portalList.Count > 0)
        {
            var list = portalList[0];
            foreach (var go in list)
            {
                if (id == -1)
                {
                    id = System.Convert.ToInt32(go.name);
                }
                ObjectBuffer.DestroyBufferObject(go);
            }
            portalList.RemoveAt(0);
        }

        var showList = supports[id];
        if (showList == null)
        {
            return;
        }

        foreach (var go in showList)
        {
            go.SetActive(true);
        }
    }

    private void ClearSupport(int id)
    {
        if (supports.ContainsKey(id))
        {
            var list= supports[id];
            if (list == null)
            {
                return;
            }
            foreach (var go in list)
            {
                // Support units are only flagged here and leave through a portal themselves; the
                // black hole is no SupportAI, so it goes back to the pool at once.
                var ai = go.GetComponentInChildren<SupportAI>();
                if (ai == null)
                {
                    ObjectBuffer.DestroyBufferObject(go);
                    continue;
                }
                ai.TimeEnd = true;
            }
            // Dropping the key lets the support be called again.
            supports.Remove(id);
        }
    }

    /// <summary>
    /// Returns true only when a support was actually spawned; the game must be running and the
    /// player's HP nonzero.
    /// </summary>
    public bool CallSupport(int id)
    {
        if (UIManager.gameState != UIManager.GameState.run)
        {
            return false;
        }
        if (PlayerManager.playerHP == 0)
        {
            return false;
        }
        // The key stays until ClearSupport ends the support's time, so it is refused till then.
        if (supports.ContainsKey(id))
        {
            print("CD isn't over");
            return false;
        }
        CreateSupport(id);
        return true;
    }
}
