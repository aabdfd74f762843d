/// <summary>
/// Pooled bullet that flies along its facing, and returns to the pool once it passes the top of the
/// camera view or hits a boss or chicken, spawning an explosion on a hit.
/// </summary>
public class BulletController : UnityEngine.MonoBehaviour {
    private UnityEngine.Rigidbody2D _rigid;
    private UnityEngine.Camera main_camera;
    public UnityEngine.GameObject prefab_explosion;
    public int speed = 6;
    private float interval = 5;
    public int Damage = 10;
	private	void Awake () {
		_rigid = GetComponent<UnityEngine.Rigidbody2D>();
		main_camera = UnityEngine.Camera.main;
        // Integer division replaces the inspector value, so a BasePower of 25 gives 12.
        Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower / 2;
    }
	private void OnEnable () {
        // This runs on every reuse from the pool, so the bullet is re-parented and its speed reset
        // each time.
        transform.parent = UnityEngine.GameObject.FindWithTag(Tags.player).transform;
        _rigid.velocity = transform.up * speed;
	}
    void OnDisable () {
        // Cancels pending Invoke calls so they cannot fire after the bullet is reused.
        CancelInvoke();
    }
    private void Update () {
		// Only runs on every fifth frame, so despawning can lag up to four frames.
		if(UnityEngine.Time.frameCount % interval == 0){
			// A viewport y above 1 means the bullet is past the top edge.
			if(main_camera.WorldToViewportPoint(transform.position).y > 1){
                SimplePool.Despawn(gameObject);
			}
		}
	}
    private void InActive () {
        SimplePool.Despawn(gameObject);
    }
    private void OnTriggerEnter2D (UnityEngine.Collider2D _object) {
        if (_object.CompareTag(Tags.Boss)) {
            SimplePool.Spawn(prefab_explosion, transform.position, UnityEngine.Quaternion.identity);
			SimplePool.Despawn(gameObject);
        }
        if (_object.CompareTag(Tags.chicken)) {
            SimplePool.Spawn(prefab_explosion, transform.position, UnityEngine.Quaternion.identity);
			SimplePool.Despawn(gameObject);
        }
    }
}
