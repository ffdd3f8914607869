using UnityEngine;

public class ProjectileB : MonoBehaviour {

	public string NameProjectile;
}
