using UnityEngine;

/// <summary>
/// Holds per-character data: a name, an animator controller and a Vector2.
/// </summary>
public class Character : MonoBehaviour {
    public string name;
    public RuntimeAnimatorController animComtroller;
    public Vector2 collider;
}
