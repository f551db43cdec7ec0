using UnityEngine;

/// <summary>
/// Holds per-character data: a name, an animator controller and the collider size.
/// </summary>
public class Character : MonoBehaviour {
    public string name;
    public RuntimeAnimatorController animComtroller;
    public Vector2 collider;
}
