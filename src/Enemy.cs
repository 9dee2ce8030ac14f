/*
 * Controls an enemy whose parent BLD supplies its HP and terra. Every frame the parent is pushed
 * along its negative forward axis at a speed that depends on its distance from the terra. With
 * Bomber and Bomb set, the enemy marks a nearby building and flies a bomb to it for 60 damage.
 * With Hooks set, it finds a storage building, drops down to it, lifts it and carries it off. At
 * zero HP it becomes a free physics body, pays ICrevard in tower-defence mode and destroys the
 * parent; flying too far from the terra removes both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
	private void Awake()
	{
		// Destruction effects start hidden. Index 0 is shown at low HP and index 1 at death, so a
		// non-empty array needs at least two entries.
		for (int i = 0; i < this.MyDestrFX.Length; i++)
		{
			this.MyDestrFX[i].SetActive(false);
		}
		// The speed is picked once per enemy, somewhere between MinSpeed and MaxSpeed.
		this.speed = UnityEngine.Random.Range(this.MinSpeed, this.MaxSpeed);
	}

	private void Start()
	{
		// The enemy must be a child of a BLD. Later code reads asBLD.MyTerra without checking the
		// terra for null.
		this.asBLD = base.transform.parent.GetComponent<global::BLD>();
		if (this.Bomber != null)
		{
			// Bomber and Bomb are unparented so they move in world space on their own.
			// BombStartCoord keeps the bomb's local offset and is later added to the enemy's world
			// position as an unrotated offset each time the bomb is launched.
			this.Bomber.transform.parent = null;
			this.BombStartCoord = this.Bomb.transform.localPosition;
			this.Bomb.transform.parent = null;
		}
		this.MyRig = base.GetComponent<Rigidbody>();
		if (this.asBLD.MyTerra.ID == 11)
		{
			USER_UI.singletone.SetChildsLayer(base.transform, 20);
		}
	}

	private void OnDestroy()
	{
		// Because Bomber and Bomb are no longer children, they would outlive the enemy unless they
		// are destroyed here.
		if (this.Bomber != null)
		{
			UnityEngine.Object.Destroy(this.Bomber);
			UnityEngine.Object.Destroy(this.Bomb);
		}
		// If a storage is still hooked when the enemy goes away, BuildDestroy is called on that
		// carried storage.
		if (this.StorageStealLink != null && this.Hooks != null && this.Hooks.activeSelf)
		{
			this.StorageStealLink.BuildDestroy(false, false, false, false);
		}
	}

	private void Update()
	{
		// Set to 3 on every frame, so the value stays at 3 for as long as any enemy is updating.
		USER_UI.EnemySignal = 3f;
		if (this.asBLD != null)
		{
			float distance = (this.asBLD.transform.position - this.asBLD.MyTerra.transform.position).magnitude;
			// Example: at distance 70 the factor is 0.5. Below 40 it stays at 40/140, about 0.29,
			// so the enemy slows near the terra but never stops. Beyond 140 the factor is 1.
			float distanceFactor = Mathf.Clamp(distance, 40f, 140f) / 140f;
			this.asBLD.transform.position -= this.asBLD.transform.forward * this.speed * 2f * distanceFactor * Time.deltaTime;
			if (this.asBLD.MyTerra.ID == 11)
			{
				// On terra 11 the height grows with the square of distance: at 100 units it is
				// 1·1·8 = 8, and at 50 units it is 0.5²·8 = 2.
				base.transform.localPosition = new Vector3(0f, distance * 0.01f * (distance * 0.01f) * 8f, 0f);
			}
		}
		if (this.Bomber != null)
		{
			// An inactive Bomber means no strike is running. A new target is searched for only
			// while the enemy is alive.
			if (!this.Bomber.activeSelf && this.asBLD.HP > 0)
			{
				this.BomberTarget = null;
				// 3000 caps the squared distance, which is about 54.8 units.
				float closestSqr = 3000f;
				foreach (global::BLD bld in this.asBLD.MyTerra.AllBlds)
				{
					// Each eligible building passes only with an 8% chance per frame, so the
					// target is the nearest of a random subset and may not exist; the search then
					// repeats on the next frame. Buildings are excluded if they have HP of 40 or
					// less, are ruins, are under construction (BuildIt other than -1), have
					// BuildID 99 to 102, or are storages.
					if (bld != null && bld.HP > 40 && UnityEngine.Random.value > 0.92f && !bld.isRuin && bld.BuildIt == -1 && (bld.BuildID < 99 || bld.BuildID > 102) && !bld.Storage)
					{
						float sqrDist = (base.transform.position - bld.transform.position).sqrMagnitude;
						if (sqrDist < closestSqr)
						{
							closestSqr = sqrDist;
							this.BomberTarget = bld;
						}
					}
				}
				if (this.BomberTarget != null)
				{
					// The Bomber marker is placed one unit above the target, and the bomb flies to
					// this point.
					this.Bomber.transform.position = this.BomberTarget.transform.position + Vector3.up;
					this.Bomber.SetActive(true);
				}
			}
			else
			{
				// A strike is under way. The bomb is launched from the enemy once, then moves
				// toward the marker at 10 units per second.
				if (!this.Bomb.activeSelf && this.asBLD.HP > 0)
				{
					this.Bomb.SetActive(true);
					this.Bomb.transform.position = base.transform.position + this.BombStartCoord;
				}
				if (this.Bomb.activeSelf)
				{
					this.Bomb.transform.position += (this.Bomber.transform.position - this.Bomb.transform.position).normalized * 10f * Time.deltaTime;
					// Within √5, about 2.24 units, the strike ends: both objects are hidden, the
					// target loses 60 HP if it still exists, and one of two explosion prefabs plus
					// a light appear at the marker. Each explosion clone is destroyed after 5
					// seconds.
					if ((this.Bomber.transform.position - this.Bomb.transform.position).sqrMagnitude < 5f)
					{
						this.Bomb.SetActive(false);
						this.Bomber.SetActive(false);
						if (this.BomberTarget != null)
						{
							this.BomberTarget.HP -= 60;
						}
						if (UnityEngine.Random.value > 0.5f)
						{
							UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.ExplosionPref1, this.Bomber.transform.position, H.ZeroAngle), 5f);
						}
						else
						{
							UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.ExplosionPref2, this.Bomber.transform.position, H.ZeroAngle), 5f);
						}
						H_light.PutLight(this.Bomber.transform.position, 10f, 8f, (Color.red + Color.yellow) * 0.5f);
						this.BomberTarget = null;
					}
				}
			}
		}
		// Once HP is 20 or less the first effect is switched on. Nothing here switches it off
		// again.
		if (this.MyDestrFX.Length != 0 && this.asBLD != null && this.asBLD.HP <= 20)
		{
			this.MyDestrFX[0].SetActive(true);
		}
		// isKinematic acts as the run-once guard: after it is cleared, this death block cannot run
		// again.
		if (this.asBLD != null && this.asBLD.HP <= 0 && this.MyRig.isKinematic)
		{
			if (this.MyDestrFX.Length != 0)
			{
				this.MyDestrFX[1].SetActive(true);
			}
			this.MyRig.isKinematic = false;
			this.MyRig.AddTorque((UnityEngine.Random.value - 0.5f) * 100f, (UnityEngine.Random.value - 0.5f) * 200f, (UnityEngine.Random.value - 0.5f) * 250f);
			this.MyRig.AddForce(-base.transform.forward * 5f, ForceMode.Impulse);
			// Unparenting lets the wreck tumble under physics and outlive the destroyed parent BLD
			// for 10 seconds.
			base.transform.parent = null;
			if (USER_UI.Allow_TOWER_DEFENCE_MODE)
			{
				// The reward goes to the terra's ICmoney, TerraCheck is set to 50 and a "+reward"
				// notice is shown.
				this.asBLD.MyTerra.ICmoney += this.ICrevard;
				USER_UI.TerraCheck = 50f;
				H.Notify_add(false, Vector3.zero, USER_UI.singletone.ICmoneyIcon, 2f, false, "+" + this.ICrevard.ToString());
			}
			if (this.MyDestrFX.Length != 0)
			{
				// With effects present the explosion appears at the death effect. Without them, it
				// appears at the enemy only 30% of the time.
				UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.ExplosionPref1, this.MyDestrFX[1].transform.position, H.ZeroAngle), 5f);
			}
			else if (UnityEngine.Random.value > 0.7f)
			{
				UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate<GameObject>(USER_UI.singletone.ExplosionPref1, base.transform.position, H.ZeroAngle), 5f);
			}
			UnityEngine.Object.Destroy(base.gameObject, 10f);
			UnityEngine.Object.Destroy(this.asBLD.gameObject);
		}
		if (this.Hooks != null)
		{
			// Takes the first storage in AllBlds whose BuildID is not 254. If there is none, the
			// search repeats every frame.
			if (this.StorageStealLink == null)
			{
				foreach (global::BLD bld in this.asBLD.MyTerra.AllBlds)
				{
					if (bld.Storage && bld.BuildID != 254)
					{
						this.StorageStealLink = bld;
						break;
					}
				}
			}
			else
			{
				Vector3 toStorage = base.transform.position - this.StorageStealLink.transform.position;
				// Only horizontal distance counts, so the enemy's height doesn't affect pickup.
				toStorage.y = 0f;
				// The hook catches within √24, about 4.9 horizontal units. The terra's
				// StorageCount drops by one, floored at zero, and only once, because Hooks stays
				// active afterwards.
				if (toStorage.sqrMagnitude < 24f && !this.Hooks.activeSelf)
				{
					this.Hooks.SetActive(true);
					this.StorageStealLink.MyTerra.StorageCount--;
					if (this.StorageStealLink.MyTerra.StorageCount < 0)
					{
						this.StorageStealLink.MyTerra.StorageCount = 0;
					}
				}
				if (this.Hooks.activeSelf)
				{
					if (this.asBLD != null)
					{
						float distance = (this.asBLD.transform.position - this.asBLD.MyTerra.transform.position).magnitude;
						float slowFactor = Mathf.Clamp(distance, 40f, 140f) / 140f;
						// This adds 0.5× speed on top of the 2× push already applied above, so a
						// carrying enemy moves faster.
						this.asBLD.transform.position -= this.asBLD.transform.forward * this.speed * 0.5f * slowFactor * Time.deltaTime;
					}
					// The storage hangs 9.36 units below the enemy, turned to its yaw, with its
					// collider off and its tag cleared. The loop runs over Tov_REQ's length, so
					// TovVIRT must be at least as long.
					this.StorageStealLink.transform.position = base.transform.position - Vector3.up * 9.36f;
					this.StorageStealLink.transform.rotation = Quaternion.Euler(0f, base.transform.rotation.eulerAngles.y, 0f);
					this.StorageStealLink.GetComponent<BoxCollider>().enabled = false;
					this.StorageStealLink.gameObject.tag = "Untagged";
					for (int i = 0; i < this.StorageStealLink.Tov_REQ.Length; i++)
					{
						this.StorageStealLink.Tov_REQ[i] = 0;
						this.StorageStealLink.TovVIRT[i] = 0;
					}
					Vector3 position = base.transform.position;
					// While carrying, the enemy climbs toward a height of 25.
					H.Fade(ref position.y, 25f, 0.5f);
					base.transform.position = position;
				}
				else if (toStorage.sqrMagnitude < 300f)
				{
					Vector3 position = base.transform.position;
					// Within √300, about 17.3 units, and before the grab, the enemy descends
					// toward 9.46. That is 0.1 above the 9.36 hang offset used once the storage is
					// hooked.
					H.Fade(ref position.y, 9.46f, 0.5f);
					base.transform.position = position;
				}
			}
		}
		// 398000 is a squared distance, about 631 units from the terra.
		if (this.asBLD != null && base.transform.parent != null && (base.transform.parent.position - this.asBLD.MyTerra.transform.position).sqrMagnitude > 398000f)
		{
			UnityEngine.Object.Destroy(this.asBLD.gameObject);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// ICmoney paid to the terra when this enemy dies, but only in tower-defence mode.
	/// </summary>
	public int ICrevard;

	public Rigidbody MyRig;

	public GameObject[] MyDestrFX;

	private float speed;

	public float MinSpeed;

	public float MaxSpeed;

	public GameObject Hooks;

	public GameObject Bomber;

	public GameObject Bomb;

	private Vector3 BombStartCoord;

	public global::BLD asBLD;

	public global::BLD StorageStealLink;

	public global::BLD BomberTarget;
}
