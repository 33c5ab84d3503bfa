/*
 * Two plain data holders. UnitAttribute carries one unit's stats, with InitData filling four of
 * them in one call. Attribute groups the serialized renderers, animations, firing points and gun
 * tweens for a tank's weapons and armour.
 */
using UnityEngine;

public class UnitAttribute
{
    private int id;
    public float Blood;
    public float Damage;
    public float MoveSpeed = 6;
    public Animation mAnima;
    public int TimeLife = 10;
    public float TargetDis = 1000.0f;

    public void InitData(int id, float blood, float damage, float moveSpeed)
    {
        this.id = id;
        Blood = blood;
        Damage = damage;
        MoveSpeed = moveSpeed;
    }
}

[System.Serializable]
public class Attribute
{
    public MeshRenderer[] weapons;
    public MeshRenderer[] armors;
    public Animation[] speedEffectAnima;
    public MeshRenderer[] speedEffectRender;
    public MeshRenderer weaponsFireRender;
    public MeshRenderer armorsFireRender;

    public int bullet;
    public Transform[] bulletPos;
    public TweenPosition[] gunTP;
    public MuzzleFlashAnimate[] muzzle;
}
