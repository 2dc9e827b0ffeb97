/*
 * Spawns pooled obstacles, collectables and power-ups into five groups of holder slots each time
 * the player passes through this object's trigger, and also runs the lap counter and its brief
 * green flash when getTimer is set. OnTriggerEnter2D schedules MainFunctionality with Invoke; that
 * method first clears slots 0 to 3 of every group, then loops spawnAmount times, picking an item
 * type from the spawn rates, a group at random and a free holder in that group. Update keeps
 * puMagActive in step with the player's magnet timer and advances the timers that decide when
 * spawnAmount grows and when the collectables-only opening phase ends. Each group's activeSpawns
 * array is the shared record of placed objects: MainFunctionality fills it, Despawning empties it
 * and Hearts swaps obstacles in it for collectables. Objects come from SCR_Op_Collectables.current
 * and are released by reparenting them to the parent their SCR_ObjectController stores and calling
 * DespawningFunct.
 */
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// Needs an object tagged Player that carries SCR_PlayerControl, an SCR_Op_Collectables instance
/// reachable through its static current field, and a 2D collider setup that raises OnTriggerEnter2D
/// here. Every spawned object must carry SCR_ObjectController, since its component is read without
/// null checks throughout.
/// </summary>
public class SCR_SpawnControl : MonoBehaviour {
	/// <summary>
	/// Looked up once in Start from the object tagged Player. Lap counting and the magnet check use
	/// this reference, while OnTriggerEnter2D reads the disable flag from the entering collider's
	/// own SCR_PlayerControl instead.
	/// </summary>
	private SCR_PlayerControl playerCntrl;
	/// <summary>
	/// Loop bound for each spawn pass. As a float it is compared with an int counter, so 2.5 gives
	/// the iterations 0, 1 and 2, three in all. TimerCycleUpdate raises it by one on every second
	/// growth step. A value of 0 spawns nothing and also skips the clearing done on the first
	/// iteration.
	/// </summary>
	public float spawnAmount; 
	/// <summary>
	/// Number of group visits that went ahead in the current pass of MainFunctionality.
	/// </summary>
	public float activeAmount;
	/// <summary>
	/// Group chosen for the current item, 1 to 5, matching spawnG01 to spawnG05.
	/// </summary>
	public int curRand;
	[Space]
	public GameObject activeObj;

	/// <summary>
	/// One spawn group. The placement code reads a holder and a position by the same index, so
	/// spawnHolders[k] and spawnPositions[k] form a pair. Indexes 0 to 3 are treated as a row of
	/// neighbours when an object picks its end point, and the clearing loops touch activeSpawns[0]
	/// to [3], so the arrays need at least four entries.
	/// </summary>
	[System.Serializable]
	public class SpawnGroup01 {
		public Transform[] spawnPositions;	// creates an array that allows me to determine their position in the editor
		public Transform[] spawnHolders; // same as above
		/// <summary>
		/// Slots that record which placed objects belong to this group. A null entry is free, and
		/// the first free entry is taken for each new object.
		/// </summary>
		public Transform[] activeSpawns;
	}

	/// <summary>
	/// Same three arrays as SpawnGroup01, used when the random group pick is 2; the groups for
	/// picks 3 to 5 below follow the same layout.
	/// </summary>
	[System.Serializable]
	public class SpawnGroup02 {
		public Transform[] spawnPositions;	// creates an array that allows me to determine their position in the editor
		public Transform[] spawnHolders; // same as above
		public Transform[] activeSpawns;
	}

	[System.Serializable]
	public class SpawnGroup03 {
		public Transform[] spawnPositions;	// creates an array that allows me to determine their position in the editor
		public Transform[] spawnHolders; // same as above
		public Transform[] activeSpawns;
	}

	[System.Serializable]
	public class SpawnGroup04 {
		public Transform[] spawnPositions;	// creates an array that allows me to determine their position in the editor
		public Transform[] spawnHolders; // same as above
		public Transform[] activeSpawns;
	}

	[System.Serializable]
	public class SpawnGroup05 {
		public Transform[] spawnPositions;	// creates an array that allows me to determine their position in the editor
		public Transform[]	spawnHolders; // same as above
		public Transform[] activeSpawns;
	}
	[Space]

	public bool spObs;
	public bool spCol;
	public bool spPu;
	[Space]
	public float spawnPoint; 
	/// <summary>
	/// spawnPoint is the number of seconds timerCycle must reach for one growth step. Each step
	/// adds cycleGrowth to it, so with a positive value the steps come further apart over time.
	/// </summary>
	public float cycleGrowth;	
	/// <summary>
	/// Toggles between 0 and 1 on every growth step. spawnAmount rises only on steps taken while it
	/// is 0, so it grows on every second step. OnEnable resets it to 0, so the first step after
	/// enabling adds one.
	/// </summary>
	public int spawnPermission; 
	/// <summary>
	/// curRand picks among these five by value 1 to 5, and in the mixed-spawn branch the matching
	/// groupActiveMoving index is curRand minus 1.
	/// </summary>
	public SpawnGroup01 spawnG01;
	public SpawnGroup02 spawnG02;
	public SpawnGroup03 spawnG03;
	public SpawnGroup04 spawnG04;
	public SpawnGroup05 spawnG05;

	[Header("Cycle timer")]
	public bool getTimer;
	/// <summary>
	/// Seconds since the last growth step. OnEnable starts it at 7 rather than 0, so the first step
	/// after enabling comes 7 seconds sooner than a later one would at the same spawnPoint.
	/// </summary>
	public float timerCycle; 
	/// <summary>
	/// Seconds accumulated by TimerCycleUpdate. Nothing in this class resets it, so it keeps
	/// counting across disable and enable.
	/// </summary>
	public float timer;
	/// <summary>
	/// While timer is below this many seconds, MainFunctionality spawns only collectables. From
	/// then on it mixes obstacles, collectables and power-ups by the spawn rates.
	/// </summary>
	public float ringsOnlyEnd;

	/// <summary>
	/// These references are touched only when getTimer is true. With it false they are not used by
	/// this class.
	/// </summary>
	[Header("Lap Tracker related")]
	public SpriteRenderer lapTrackerLine;
	public Text lapsX;
	public Text lapsT;
	public SpriteRenderer cheveron;
	public GameObject plus1;
	/// <summary>
	/// Must carry SCR_Ring_Rotation, whose triggerLapRot flag is set on each counted lap.
	/// </summary>
	public GameObject lapRingRotation;

	/// <summary>
	/// Mirror of the player's magnet timer, refreshed every frame. Newly placed objects flagged
	/// isColRing are magnetized while it is true.
	/// </summary>
	public bool puMagActive;

	/// <summary>
	/// Pending obstacle conversions for Hearts. It carries over between calls and ends each call at
	/// 0, unless negative input left it below 0.
	/// </summary>
	public int curAddRings;
	/// <summary>
	/// Prefab spawned at each converted obstacle. Its position is then used to place the
	/// replacement collectable.
	/// </summary>
	public GameObject goHearts;
	/// <summary>
	/// groupActiveMoving below needs five entries, one per group. In the mixed-spawn branch a true
	/// flag means the group already got an object whose IsMovingCall returned 3. Later picks of
	/// that group in the same pass then leave their item unplaced, so such a group holds at most
	/// one of these objects per pass.
	/// </summary>
	[Space]
	public bool[] groupActiveMoving; 

	/// <summary>
	/// Both rates are thresholds against a roll of 1 to 100. rateObstacles is the top roll that
	/// gives an obstacle and rateCollectables is the top roll that gives a collectable, so the
	/// second is cumulative. With 40 and 85, rolls 1-40 give obstacles, 41-85 collectables and
	/// 86-100 power-ups, which is 40%, 45% and 15%.
	/// </summary>
	[Header("Spawn Rates")]
	public float rateObstacles; 
	/// <summary>
	/// If this is not above rateObstacles, every roll above rateObstacles lands in the power-up
	/// branch and the mixed branch rolls no collectables. A value of 100 or more leaves no rolls
	/// for power-ups.
	/// </summary>
	public float rateCollectables;
	/// <summary>
	/// Finds the player once. PuMagnetUpdate checks the result for null, but the lap code in
	/// OnTriggerEnter2D uses it directly, so the Player tag must be present before this runs.
	/// </summary>
	void Start () {	
		playerCntrl = GameObject.FindWithTag ("Player").GetComponent<SCR_PlayerControl> ();
	}	

	/// <summary>
	/// Runs on each enable. It restarts the growth-step phase and the spawnPermission toggle, but
	/// leaves spawnPoint, spawnAmount and timer as they were, so values built up earlier carry
	/// over. With getTimer set, the +1 marker starts hidden.
	/// </summary>
	void OnEnable () {
		if (getTimer) {
			plus1.SetActive (false);
		}
		timerCycle = 7; 
		spawnPermission = 0;
	}

	/// <summary>
	/// Magnet state is refreshed before the timers each frame; neither of these two steps reads
	/// what the other writes.
	/// </summary>
	void Update () {
		PuMagnetUpdate ();
		TimerCycleUpdate ();
	}

	/// <summary>
	/// If playerCntrl is null, the flag keeps its last value instead of being cleared.
	/// </summary>
	void PuMagnetUpdate () {
		if (playerCntrl != null) {
			if (playerCntrl.powerups.magTimer > 0) {
				puMagActive = true;
			}
			else {
				puMagActive = false;
			}
		} 
	}

	/// <summary>
	/// Only the collider tagged Player triggers a pass, and only while its
	/// powerups.spawnCntrlDisabled is false. The tag test comes first, so other colliders never
	/// have SCR_PlayerControl looked up. The pass itself runs 0.35 seconds later, while the lap
	/// feedback below happens at once.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other){		
		if (other.tag == "Player" && other.gameObject.GetComponent<SCR_PlayerControl>().powerups.spawnCntrlDisabled == false) {
			// Invoke calls by method name, so renaming MainFunctionality without updating this
			// string stops passes from running. Two entries within 0.35 seconds schedule two
			// passes.
			Invoke ("MainFunctionality", 0.35f);

			if (getTimer) {
				// Increments the lap count on the playerCntrl found in Start, not on the collider
				// that entered.
				playerCntrl.laps++;
				// Lifetime lap total kept in PlayerPrefs as a float. GetFloat returns 0 when the
				// key is missing, so the first lap ever stores 1.
				PlayerPrefs.SetFloat ("TotalLaps", PlayerPrefs.GetFloat("TotalLaps") + 1);
				// laps has already been incremented, so the speed bonus applies for laps 1 to 29:
				// 29 steps of 0.04, at most 1.16 added to speedMult.
				if (playerCntrl.laps < 30) {
					playerCntrl.speedMult += 0.04f;
					// The same increase goes to the SCR_PlayerControl on trDummy, so both
					// multipliers rise together.
					playerCntrl.trDummy.GetComponent<SCR_PlayerControl> ().speedMult += 0.04f;
				}
				lapRingRotation.GetComponent<SCR_Ring_Rotation> ().triggerLapRot = true;
				// Green tint marks the lap. Alpha stays at 0.39 for the sprites and 0.59 for the
				// texts, the same values LapColorChange restores with white.
				lapTrackerLine.color = new Color (0f, 1f, 0f, 0.39f);
				cheveron.color = new Color (0f, 1f, 0f, 0.39f);
				lapsX.color = new Color (0f, 1f, 0f, 0.59f);
				lapsT.color = new Color (0f, 1f, 0f, 0.59f);
				plus1.SetActive (true);
				// The tint reverts after 0.75 seconds and the +1 marker hides after 1.5 seconds. A
				// second lap inside that window queues a second pair of calls.
				Invoke ("LapColorChange", 0.75f);
				Invoke ("Plus1Delay", 1.5f);
			}
		}
	}

 
	/// <summary>
	/// Resets the lap tracker colours to white while keeping each element's alpha.
	/// </summary>
	void LapColorChange () {
		lapTrackerLine.color = new Color (1f, 1f, 1f, 0.39f);
		cheveron.color = new Color (1f, 1f, 1f, 0.39f);
		lapsX.color = new Color (1f, 1f, 1f, 0.59f); 
		lapsT.color = new Color (1f, 1f, 1f, 0.59f);
	}

	/// <summary>
	/// Hides the +1 marker shown by OnTriggerEnter2D.
	/// </summary>
	void Plus1Delay () {
		plus1.SetActive (false);
	}



	/// <summary>
	/// One spawn pass, run through Invoke. The branch is chosen once from timer and ringsOnlyEnd.
	/// Both branches clear slots 0 to 3 of every group on the first iteration, then place one
	/// pooled object per iteration into a random group. A null from the pool ends the whole pass at
	/// once, leaving later iterations unspawned and activeAmount not reset.
	/// </summary>
	void MainFunctionality () {
		// Reset so the count covers only this pass.
		activeAmount = 0;

		 
		// Mixed branch: each iteration rolls the item type from the spawn rates and honours
		// groupActiveMoving.
		if (timer >= ringsOnlyEnd) {
			// Runs once per item. Objects from the previous pass stay in place until the first
			// iteration below clears them.
			for (int i = 0; i < spawnAmount; i++) { 
				activeObj = null;
				spObs = false; spCol = false; spPu = false;

				// Random.Range with ints excludes the upper bound, so rand is 1 to 100 inclusive.
				// The three branches below cover every roll, so by the group choice activeObj is
				// set or the pass has returned.
				var rand = Random.Range (1, 101);

				if (rand <= rateObstacles) {
					activeObj = SCR_Op_Collectables.current.GetPooledObjectObs ();
					if (activeObj == null) {
						// An empty obstacle pool stops the whole pass here, including the
						// remaining items and the final activeAmount reset.
						return;
					}
				} else if (rand > rateObstacles && rand <= rateCollectables) {
					activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();
					if (activeObj == null) {
						return;
					}
				} else if (rand > rateCollectables) {
					activeObj = SCR_Op_Collectables.current.GetPooledObjectPu ();
					if (activeObj == null) {
						return;
					}
				}

				// 1 to 5 inclusive, because the int upper bound is excluded; each value picks one
				// group with equal chance.
				curRand = Random.Range (1, 6); 

				// Clearing waits until the first item has already been taken from the pool, so if
				// that pool is empty, the previous pass's objects stay in place.
				if (i == 0) {
					// Fresh pass: no group holds a flagged object yet.
					for (int i2 = 0; i2 < groupActiveMoving.Length; i2++) {
						groupActiveMoving [i2] = false;
					}

					// Only indexes 0 to 3 are cleared, so activeSpawns needs at least four
					// entries. Unlike Despawning, these objects are not deactivated here; they are
					// only reparented and passed to DespawningFunct.
					for (int i3 = 0; i3 < 4; i3++) { 
						if (spawnG01.activeSpawns [i3] != null) {
							// The object goes back under the parent its SCR_ObjectController
							// stores before DespawningFunct runs. This also frees its holder,
							// since a holder counts as occupied while it has any child.
							spawnG01.activeSpawns [i3].gameObject.transform.parent = spawnG01.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG01.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG01.activeSpawns [i3] = null;
						}
						if (spawnG02.activeSpawns [i3] != null) {
							spawnG02.activeSpawns [i3].gameObject.transform.parent = spawnG02.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG02.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG02.activeSpawns [i3] = null;
						}
						if (spawnG03.activeSpawns [i3] != null) {
							spawnG03.activeSpawns [i3].gameObject.transform.parent = spawnG03.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG03.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG03.activeSpawns [i3] = null;
						}
						if (spawnG04.activeSpawns [i3] != null) {
							spawnG04.activeSpawns [i3].gameObject.transform.parent = spawnG04.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG04.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG04.activeSpawns [i3] = null;
						}
						if (spawnG05.activeSpawns [i3] != null) {
							spawnG05.activeSpawns [i3].gameObject.transform.parent = spawnG05.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG05.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG05.activeSpawns [i3] = null;
						}
					}
				}

				// Group 1. The group is skipped if it already has a flagged object. Otherwise a
				// free activeSpawns slot is claimed, then random holders are tried until an empty
				// one is found.
				if(curRand == 1){
					 // When the flag is true, the item fetched this iteration is neither recorded
					 // nor placed, yet the iteration still counts toward spawnAmount.
					 if (groupActiveMoving [0] == false) {
					// Claims the first null slot. If every slot is taken, nothing is recorded, but
					// the placement below still goes ahead.
					for (int i5 = 0; i5 < spawnG01.activeSpawns.Length; i5++) {
					 	if (spawnG01.activeSpawns [i5] == null) {
							spawnG01.activeSpawns [i5] = activeObj.transform;
							// Setting the index to Length ends the loop after the first free slot,
							// acting as a break.
							i5 = spawnG01.activeSpawns.Length;
						} 						
					}

					// Makes up to spawnHolders.Length random picks, and repeats are possible. If
					// every pick lands on an occupied holder, the object keeps its claimed slot
					// but is neither moved nor activated.
					for (int i6 = 0; i6 < spawnG01.spawnHolders.Length; i6++) {
					// The index range comes from spawnPositions while the same index reads
					// spawnHolders, so spawnHolders must be at least as long as spawnPositions.
					var rand2 = Random.Range (0, spawnG01.spawnPositions.Length);

					// A holder with any child counts as occupied. Parenting the object just below
					// is what marks it taken for later picks and for the end-point checks.
					if (spawnG01.spawnHolders [rand2].childCount == 0) {

						activeObj.transform.position = spawnG01.spawnPositions [rand2].position;
						// Parenting after positioning keeps the world position just set, because
						// assigning Transform.parent preserves world space.
						activeObj.transform.parent = spawnG01.spawnHolders [rand2];
						activeObj.SetActive(true);

						// Only objects flagged isColRing are magnetized, and only while the
						// player's magnet timer is running.
						if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
							activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
						}
						// IsMovingCall is asked after activation. A result of 3 makes the object
						// need an end point, and the group is flagged so no second such object
						// joins it in this pass.
						if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
							 groupActiveMoving [0] = true;
							
							// End-point search for start holder 0. It walks right through holders
							// 1, 2 and 3 while they are empty and takes the last empty one.
							// Example: holders 1 and 2 empty and 3 occupied give pointB at
							// position 2. If holder 1 is occupied there is no room, and isMoving
							// is switched off.
							if (rand2 == 0) { 
								if (spawnG01.spawnHolders [1].childCount == 0) {
									if (spawnG01.spawnHolders [2].childCount == 0) { 
										if (spawnG01.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [1].position;
									}
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} else if (rand2 == 1) {
								// Start holder 1 looks right first. It takes 3 if holders 2 and 3
								// are empty, or 2 if only 2 is. If 2 is occupied, it falls back to
								// holder 0 on the left, and with both sides blocked the object
								// does not move.
								if (spawnG01.spawnHolders [2].childCount == 0) {
									if (spawnG01.spawnHolders [3].childCount == 0) { 
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [3].position; 
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [2].position;
									}
								} else if (spawnG01.spawnHolders [0].childCount == 0) {
									activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [0].position;
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} else if (rand2 == 2) {
								// Start holder 2 mirrors holder 1. It looks left first, taking 0
								// if holders 1 and 0 are empty or 1 if only 1 is, then falls back
								// to holder 3.
								if (spawnG01.spawnHolders [1].childCount == 0) {
									if (spawnG01.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [1].position;
									}
								} else if (spawnG01.spawnHolders [3].childCount == 0) {
									activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [3].position;
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} else if (rand2 == 3) {
								// Start holder 3 mirrors holder 0, walking left through 2, 1 and
								// 0. Example: holders 2 and 1 empty and 0 occupied give pointB at
								// position 1. A start index of 4 or more matches none of these
								// cases and leaves pointB and isMoving untouched.
								if (spawnG01.spawnHolders [2].childCount == 0) {
									if (spawnG01.spawnHolders [1].childCount == 0) {
										if (spawnG01.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [2].position;
									}
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} 
							
									
						}
							 // Ends the holder search after the first successful placement.
							 i6 = spawnG01.spawnHolders.Length;
						}
					} 
					 // Counted whenever the group was not skipped, whether or not a holder was
					 // found.
					 activeAmount++;
					  
				} 
				} else if(curRand == 2) {
					// Group 2 follows the same steps as group 1 and flags groupActiveMoving[1];
					// indexes 2, 3 and 4 belong to groups 3, 4 and 5.
					if (groupActiveMoving [1] == false) {
						for (int i5 = 0; i5 < spawnG02.activeSpawns.Length; i5++) {
						if (spawnG02.activeSpawns [i5] == null) {
							spawnG02.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG02.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG02.spawnHolders.Length; i6++) {
						var rand2 = Random.Range (0, spawnG02.spawnPositions.Length);

						if (spawnG02.spawnHolders [rand2].childCount == 0) {
							activeObj.transform.position = spawnG02.spawnPositions [rand2].position;
							activeObj.transform.parent = spawnG02.spawnHolders [rand2];
							activeObj.SetActive(true);

							if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
								activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
							}
							if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
								 groupActiveMoving [1] = true; 
								
								if (rand2 == 0) {
									if (spawnG02.spawnHolders [1].childCount == 0) {
										if (spawnG02.spawnHolders [2].childCount == 0) { 
											if (spawnG02.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 1) {
									if (spawnG02.spawnHolders [2].childCount == 0) {
										if (spawnG02.spawnHolders [3].childCount == 0) { 
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [2].position;
										}
									} else if (spawnG02.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 2) {
									if (spawnG02.spawnHolders [1].childCount == 0) {
										if (spawnG02.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [1].position;
										}
									} else if (spawnG02.spawnHolders [3].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [3].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 3) {
									if (spawnG02.spawnHolders [2].childCount == 0) {
										if (spawnG02.spawnHolders [1].childCount == 0) {
											if (spawnG02.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} 		
							}
							i6 = spawnG02.spawnHolders.Length;
						}
					}
					activeAmount++;
				}
				}else if(curRand == 3) {
					// Group 3 repeats the pattern with flag index 2. The end-point rules for
					// holders 0 to 3 are the same in every group.
					if (groupActiveMoving [2] == false) {
					for (int i5 = 0; i5 < spawnG03.activeSpawns.Length; i5++) {
						if (spawnG03.activeSpawns [i5] == null) {
							spawnG03.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG03.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG03.spawnHolders.Length; i6++) {
						var rand2 = Random.Range (0, spawnG03.spawnPositions.Length);

						if (spawnG03.spawnHolders [rand2].childCount == 0) {
							activeObj.transform.position = spawnG03.spawnPositions [rand2].position;
							activeObj.transform.parent = spawnG03.spawnHolders [rand2];
							activeObj.SetActive(true);

							if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
								activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
							}
							if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
								groupActiveMoving [2] = true;			 
								
								if (rand2 == 0) {
									if (spawnG03.spawnHolders [1].childCount == 0) {
										if (spawnG03.spawnHolders [2].childCount == 0) {
											if (spawnG03.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 1) {
									if (spawnG03.spawnHolders [2].childCount == 0) {
										if (spawnG03.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [2].position;
										}
									} else if (spawnG03.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 2) {
									if (spawnG03.spawnHolders [1].childCount == 0) {
										if (spawnG03.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [1].position;
										}
									} else if (spawnG03.spawnHolders [3].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [3].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 3) {
									if (spawnG03.spawnHolders [2].childCount == 0) {
										if (spawnG03.spawnHolders [1].childCount == 0) {
											if (spawnG03.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} 
								
							}
							i6 = spawnG03.spawnHolders.Length;
						}
					}
					activeAmount++;
				}
				}else if(curRand == 4) {
					// Group 4, flag index 3.
					if (groupActiveMoving [3] == false) {
					for (int i5 = 0; i5 < spawnG04.activeSpawns.Length; i5++) {
						if (spawnG04.activeSpawns [i5] == null) {
							spawnG04.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG04.activeSpawns.Length;
						} 						
					}
					for (int i6 = 0; i6 < spawnG04.spawnHolders.Length; i6++) {
						var rand2 = Random.Range (0, spawnG04.spawnPositions.Length);

						if (spawnG04.spawnHolders [rand2].childCount == 0) { 
							activeObj.transform.position = spawnG04.spawnPositions [rand2].position;
							activeObj.transform.parent = spawnG04.spawnHolders [rand2];
							activeObj.SetActive(true);

							if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
								activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
							}
							 
							if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
								groupActiveMoving [3] = true;			 
								
								if (rand2 == 0) {
									if (spawnG04.spawnHolders [1].childCount == 0) {
										if (spawnG04.spawnHolders [2].childCount == 0) {
											if (spawnG04.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 1) {
									if (spawnG04.spawnHolders [2].childCount == 0) {
										if (spawnG04.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [2].position;
										}
									} else if (spawnG04.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 2) {
									if (spawnG04.spawnHolders [1].childCount == 0) {
										if (spawnG04.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [1].position;
										}
									} else if (spawnG04.spawnHolders [3].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [3].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 3) {
									if (spawnG04.spawnHolders [2].childCount == 0) {
										if (spawnG04.spawnHolders [1].childCount == 0) {
											if (spawnG04.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} 
								
							}
							i6 = spawnG04.spawnHolders.Length;
						}
					}
					activeAmount++;
				}
				}else if(curRand == 5) {
					// Group 5, flag index 4, the last entry groupActiveMoving needs.
					if (groupActiveMoving [4] == false) {
					for (int i5 = 0; i5 < spawnG05.activeSpawns.Length; i5++) {
						if (spawnG05.activeSpawns [i5] == null) {
							spawnG05.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG05.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG05.spawnHolders.Length; i6++) {
						var rand2 = Random.Range (0, spawnG05.spawnPositions.Length);

						if (spawnG05.spawnHolders [rand2].childCount == 0) { 
							activeObj.transform.position = spawnG05.spawnPositions [rand2].position;
							activeObj.transform.parent = spawnG05.spawnHolders [rand2];
							activeObj.SetActive(true);

							if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
								activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
							}
							if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
								groupActiveMoving [4] = true;			 
								
								if (rand2 == 0) {
									if (spawnG05.spawnHolders [1].childCount == 0) {
										if (spawnG05.spawnHolders [2].childCount == 0) {
											if (spawnG05.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 1) {
									if (spawnG05.spawnHolders [2].childCount == 0) {
										if (spawnG05.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [2].position;
										}
									} else if (spawnG05.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 2) {
									if (spawnG05.spawnHolders [1].childCount == 0) {
										if (spawnG05.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [1].position;
										}
									} else if (spawnG05.spawnHolders [3].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [3].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 3) {
									if (spawnG05.spawnHolders [2].childCount == 0) {
										if (spawnG05.spawnHolders [1].childCount == 0) {
											if (spawnG05.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} 
							}
							i6 = spawnG05.spawnHolders.Length;
						}
					}
					activeAmount++;
				}
				}
			}
		} else if (timer < ringsOnlyEnd) {
			// Collectables-only branch, used while timer is below ringsOnlyEnd. Unlike the mixed
			// branch it neither rolls an item type nor resets or checks groupActiveMoving, so
			// flagged objects do not stop later placements in a group.
			for (int i = 0; i < spawnAmount; i++) { 
				// Every item comes from the collectable pool.
				activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();

				// An empty collectable pool ends the pass here, just as an empty pool does in the
				// mixed branch.
				if (activeObj == null) {
					return;
				}

				curRand = Random.Range (1, 6); 

				// Same clearing of slots 0 to 3 as in the mixed branch, again done after the first
				// item is fetched.
				if (i == 0) { 
					for (int i3 = 0; i3 < 4; i3++) {
						if (spawnG01.activeSpawns [i3] != null) {
							spawnG01.activeSpawns [i3].gameObject.transform.parent = spawnG01.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG01.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG01.activeSpawns [i3] = null;
						}
						if (spawnG02.activeSpawns [i3] != null) {
							spawnG02.activeSpawns [i3].gameObject.transform.parent = spawnG02.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG02.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG02.activeSpawns [i3] = null;
						}
						if (spawnG03.activeSpawns [i3] != null) {
							spawnG03.activeSpawns [i3].gameObject.transform.parent = spawnG03.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG03.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG03.activeSpawns [i3] = null;
						}
						if (spawnG04.activeSpawns [i3] != null) {
							spawnG04.activeSpawns [i3].gameObject.transform.parent = spawnG04.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG04.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG04.activeSpawns [i3] = null;
						}
						if (spawnG05.activeSpawns [i3] != null) {
							spawnG05.activeSpawns [i3].gameObject.transform.parent = spawnG05.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().parent;
							spawnG05.activeSpawns [i3].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
							spawnG05.activeSpawns [i3] = null;
						}
					}
				}

				// Group placement follows the mixed branch's steps without the groupActiveMoving
				// check. Objects whose IsMovingCall returns 3 still get an end point by the same
				// holder rules.
				if(curRand == 1){
					for (int i5 = 0; i5 < spawnG01.activeSpawns.Length; i5++) {
						if (spawnG01.activeSpawns [i5] == null) {
							spawnG01.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG01.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG01.spawnHolders.Length; i6++) {
					var rand2 = Random.Range (0, spawnG01.spawnPositions.Length);

					if (spawnG01.spawnHolders [rand2].childCount == 0) {

						activeObj.transform.position = spawnG01.spawnPositions [rand2].position;
						activeObj.transform.parent = spawnG01.spawnHolders [rand2];
						activeObj.SetActive(true);

						if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
							activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
						}
						if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
							groupActiveMoving [0] = true;
							
							if (rand2 == 0) { 
								if (spawnG01.spawnHolders [1].childCount == 0) {
									if (spawnG01.spawnHolders [2].childCount == 0) { 
										if (spawnG01.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [1].position;
									}
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} else if (rand2 == 1) {
								if (spawnG01.spawnHolders [2].childCount == 0) {
									if (spawnG01.spawnHolders [3].childCount == 0) { 
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [3].position; 
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [2].position;
									}
								} else if (spawnG01.spawnHolders [0].childCount == 0) {
									activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [0].position;
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} else if (rand2 == 2) {
								if (spawnG01.spawnHolders [1].childCount == 0) {
									if (spawnG01.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [1].position;
									}
								} else if (spawnG01.spawnHolders [3].childCount == 0) {
									activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [3].position;
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} else if (rand2 == 3) {
								if (spawnG01.spawnHolders [2].childCount == 0) {
									if (spawnG01.spawnHolders [1].childCount == 0) {
										if (spawnG01.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG01.spawnPositions [2].position;
									}
								} else {
									activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
								}
							} 
							
									
						}
							 i6 = spawnG01.spawnHolders.Length;
						}
					} 
					 // Counted on every visit to the group here, since no group is skipped in this
					 // branch.
					 activeAmount++;
					  
				} else if(curRand == 2) {
					for (int i5 = 0; i5 < spawnG02.activeSpawns.Length; i5++) {
						if (spawnG02.activeSpawns [i5] == null) {
							spawnG02.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG02.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG02.spawnHolders.Length; i6++) {
							var rand2 = Random.Range (0, spawnG01.spawnPositions.Length);

							if (spawnG02.spawnHolders [rand2].childCount == 0) {
								activeObj.transform.position = spawnG02.spawnPositions [rand2].position;
								activeObj.transform.parent = spawnG02.spawnHolders [rand2];
								activeObj.SetActive(true);

								if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
									activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
								}
								if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
									groupActiveMoving [0] = true;
									
									if (rand2 == 0) {
										if (spawnG02.spawnHolders [1].childCount == 0) {
											if (spawnG02.spawnHolders [2].childCount == 0) { 
												if (spawnG02.spawnHolders [3].childCount == 0) {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [3].position;
												} else {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [2].position;
												}
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} else if (rand2 == 1) {
										if (spawnG02.spawnHolders [2].childCount == 0) {
											if (spawnG02.spawnHolders [3].childCount == 0) { 
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [2].position;
											}
										} else if (spawnG02.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} else if (rand2 == 2) {
										if (spawnG02.spawnHolders [1].childCount == 0) {
											if (spawnG02.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [1].position;
											}
										} else if (spawnG02.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} else if (rand2 == 3) {
										if (spawnG02.spawnHolders [2].childCount == 0) {
											if (spawnG02.spawnHolders [1].childCount == 0) {
												if (spawnG02.spawnHolders [0].childCount == 0) {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [0].position;
												} else {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [1].position;
												}
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG02.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} 
									
								}
								i6 = spawnG02.spawnHolders.Length;
							}
					}
					activeAmount++;
				} else if(curRand == 3) {
						for (int i5 = 0; i5 < spawnG03.activeSpawns.Length; i5++) {
						if (spawnG03.activeSpawns [i5] == null) {
							spawnG03.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG03.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG03.spawnHolders.Length; i6++) {
							var rand2 = Random.Range (0, spawnG01.spawnPositions.Length);

							if (spawnG03.spawnHolders [rand2].childCount == 0) {
								activeObj.transform.position = spawnG03.spawnPositions [rand2].position;
								activeObj.transform.parent = spawnG03.spawnHolders [rand2];
								activeObj.SetActive(true);

								if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
									activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
								}
								if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
									groupActiveMoving [4] = true;			 
									
									if (rand2 == 0) {
										if (spawnG03.spawnHolders [1].childCount == 0) {
											if (spawnG03.spawnHolders [2].childCount == 0) {
												if (spawnG03.spawnHolders [3].childCount == 0) {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [3].position;
												} else {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [2].position;
												}
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} else if (rand2 == 1) {
										if (spawnG03.spawnHolders [2].childCount == 0) {
											if (spawnG03.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [2].position;
											}
										} else if (spawnG03.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} else if (rand2 == 2) {
										if (spawnG03.spawnHolders [1].childCount == 0) {
											if (spawnG03.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [1].position;
											}
										} else if (spawnG03.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} else if (rand2 == 3) {
										if (spawnG03.spawnHolders [2].childCount == 0) {
											if (spawnG03.spawnHolders [1].childCount == 0) {
												if (spawnG03.spawnHolders [0].childCount == 0) {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [0].position;
												} else {
													activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [1].position;
												}
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG03.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
										}
									} 
									
								}
								i6 = spawnG03.spawnHolders.Length;
							}
					}
					activeAmount++;
				}else if(curRand == 4) {
						for (int i5 = 0; i5 < spawnG04.activeSpawns.Length; i5++) {
						if (spawnG04.activeSpawns [i5] == null) {
							spawnG04.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG04.activeSpawns.Length;
						} 						
					}
					for (int i6 = 0; i6 < spawnG04.spawnHolders.Length; i6++) {
						var rand2 = Random.Range (0, spawnG01.spawnPositions.Length);

						if (spawnG04.spawnHolders [rand2].childCount == 0) { 
							activeObj.transform.position = spawnG04.spawnPositions [rand2].position;
							activeObj.transform.parent = spawnG04.spawnHolders [rand2];
							activeObj.SetActive(true);

							if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
								activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
							}
							if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
								groupActiveMoving [4] = true;			 
								
								if (rand2 == 0) {
									if (spawnG04.spawnHolders [1].childCount == 0) {
										if (spawnG04.spawnHolders [2].childCount == 0) {
											if (spawnG04.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 1) {
									if (spawnG04.spawnHolders [2].childCount == 0) {
										if (spawnG04.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [2].position;
										}
									} else if (spawnG04.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 2) {
									if (spawnG04.spawnHolders [1].childCount == 0) {
										if (spawnG04.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [1].position;
										}
									} else if (spawnG04.spawnHolders [3].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [3].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 3) {
									if (spawnG04.spawnHolders [2].childCount == 0) {
										if (spawnG04.spawnHolders [1].childCount == 0) {
											if (spawnG04.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG04.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} 
								
							}
							i6 = spawnG04.spawnHolders.Length;
						}
					}
					activeAmount++;
				}else if(curRand == 5) {
					for (int i5 = 0; i5 < spawnG05.activeSpawns.Length; i5++) {
						if (spawnG05.activeSpawns [i5] == null) {
							spawnG05.activeSpawns [i5] = activeObj.transform;
							i5 = spawnG05.activeSpawns.Length;
						} 						
					}

					for (int i6 = 0; i6 < spawnG05.spawnHolders.Length; i6++) {
						var rand2 = Random.Range (0, spawnG01.spawnPositions.Length);

						if (spawnG05.spawnHolders [rand2].childCount == 0) { 
							activeObj.transform.position = spawnG05.spawnPositions [rand2].position;
							activeObj.transform.parent = spawnG05.spawnHolders [rand2];
							activeObj.SetActive(true);

							if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
								activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
							}
							if (activeObj.GetComponent<SCR_ObjectController> ().IsMovingCall () == 3) {
								groupActiveMoving [4] = true;			 
								
								if (rand2 == 0) {
									if (spawnG05.spawnHolders [1].childCount == 0) {
										if (spawnG05.spawnHolders [2].childCount == 0) {
											if (spawnG05.spawnHolders [3].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [3].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [2].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [1].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 1) {
									if (spawnG05.spawnHolders [2].childCount == 0) {
										if (spawnG05.spawnHolders [3].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [3].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [2].position;
										}
									} else if (spawnG05.spawnHolders [0].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [0].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 2) {
									if (spawnG05.spawnHolders [1].childCount == 0) {
										if (spawnG05.spawnHolders [0].childCount == 0) {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [0].position;
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [1].position;
										}
									} else if (spawnG05.spawnHolders [3].childCount == 0) {
										activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [3].position;
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} else if (rand2 == 3) {
									if (spawnG05.spawnHolders [2].childCount == 0) {
										if (spawnG05.spawnHolders [1].childCount == 0) {
											if (spawnG05.spawnHolders [0].childCount == 0) {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [0].position;
											} else {
												activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [1].position;
											}
										} else {
											activeObj.GetComponent<SCR_ObjectController> ().pointB = spawnG05.spawnPositions [2].position;
										}
									} else {
										activeObj.GetComponent<SCR_ObjectController> ().isMoving = false;
									}
								} 
								
							}
							i6 = spawnG05.spawnHolders.Length;
						}
					}
					activeAmount++;
				}
			}
		}
		// Cleared again at the end, so outside a pass activeAmount reads 0 unless the pass
		// returned early on an empty pool.
		activeAmount = 0;
	}

	/// <summary>
	/// Both timers advance by the frame time. When timerCycle reaches spawnPoint, it restarts at 0,
	/// dropping any overshoot, and spawnPoint grows by cycleGrowth. Example with spawnPoint 10 and
	/// cycleGrowth 2 after OnEnable: the first step comes after 3 seconds and raises spawnAmount.
	/// The next comes 12 seconds later and only flips spawnPermission back. The third comes 14
	/// seconds after that and raises spawnAmount again.
	/// </summary>
	void TimerCycleUpdate () {
		timer += Time.deltaTime;
		timerCycle += Time.deltaTime;
		// A spawnPoint of 0 or less fires a step on every frame, and a cycleGrowth of 0 or less
		// keeps the interval from lengthening.
		if (timerCycle >= spawnPoint) {
			timerCycle = 0;
			spawnPoint += cycleGrowth;
			if (spawnPermission == 0) {
				spawnAmount++;
				spawnPermission = 1;
			} else if (spawnPermission == 1){
				spawnPermission = 0;
			}
		} 
	}
	 
	/// <summary>
	/// Public full clear of slots 0 to 3 in all five groups: each object is reparented to its
	/// stored parent, passed to DespawningFunct and deactivated, and its slot is nulled. Unlike the
	/// clearing inside MainFunctionality, it also calls SetActive(false). It leaves
	/// groupActiveMoving and the timers alone.
	/// </summary>
	public void Despawning () {
		for (int i1 = 0; i1 < 4; i1++) {
			if (spawnG01.activeSpawns [i1] != null) {
				spawnG01.activeSpawns [i1].gameObject.transform.parent = spawnG01.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().parent;
				spawnG01.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
				spawnG01.activeSpawns [i1].gameObject.SetActive (false);
				spawnG01.activeSpawns [i1] = null;
			}
			if (spawnG02.activeSpawns [i1] != null) {
				spawnG02.activeSpawns [i1].gameObject.transform.parent = spawnG02.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().parent;
				spawnG02.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
				spawnG02.activeSpawns [i1].gameObject.SetActive (false);
				spawnG02.activeSpawns [i1] = null;
			}
			if (spawnG03.activeSpawns [i1] != null) {
				spawnG03.activeSpawns [i1].gameObject.transform.parent = spawnG03.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().parent;
				spawnG03.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
				spawnG03.activeSpawns [i1].gameObject.SetActive (false);
				spawnG03.activeSpawns [i1] = null;
			}
			if (spawnG04.activeSpawns [i1] != null) {
				spawnG04.activeSpawns [i1].gameObject.transform.parent = spawnG04.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().parent;
				spawnG04.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
				spawnG04.activeSpawns [i1].gameObject.SetActive (false);
				spawnG04.activeSpawns [i1] = null;
			}
			if (spawnG05.activeSpawns [i1] != null) {
				spawnG05.activeSpawns [i1].gameObject.transform.parent = spawnG05.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().parent;
				spawnG05.activeSpawns [i1].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
				spawnG05.activeSpawns [i1].gameObject.SetActive (false);
				spawnG05.activeSpawns [i1] = null;
			}
		}
	}

	/// <summary>
	/// Turns active obstacles into collectables, one per unit of addRings. Each round scans slot
	/// indexes 0 to 3, and at each index checks groups 1 to 5 in order, so the first obstacle found
	/// in that order is converted. A goHearts instance is left where the obstacle was, the obstacle
	/// is released and deactivated, and a pooled collectable takes its slot, position and holder.
	/// </summary>
	public void Hearts (int addRings, GameObject powerup) {
		
		// Adds to any count left from earlier calls. With a total of 0 or less the loop below does
		// not run, and a negative total carries into the next call.
		curAddRings += addRings;

		// Each round converts at most one obstacle and always uses up one unit, so a round that
		// finds no obstacle still consumes a unit. Example: addRings 3 with two obstacles in the
		// slots converts both and ends with curAddRings at 0.
		while (curAddRings > 0) {
			// Index-major order: slot 0 of groups 1 to 5 is checked before slot 1 of any group.
			for (int i2 = 0; i2 < 4; i2++) {
				if (spawnG01.activeSpawns [i2] != null && spawnG01.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().isObstacle) {

					// The holder is read before the obstacle is reparented below, because
					// reparenting replaces its parent.
					Transform holder = spawnG01.activeSpawns [i2].parent;
					// Instantiating with the obstacle as parent places the hearts relative to the
					// obstacle. Detaching right after keeps that world position, and with no
					// parent the scale then set is the world scale.
					GameObject hHearts = Instantiate (goHearts, spawnG01.activeSpawns [i2]);
					hHearts.transform.parent = null;
					hHearts.transform.localScale = new Vector3 (1,1,1);

					// Released the same way as in Despawning: reparent, DespawningFunct,
					// deactivate, null the slot.
					spawnG01.activeSpawns [i2].gameObject.transform.parent = spawnG01.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().parent;
					spawnG01.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
					spawnG01.activeSpawns [i2].gameObject.SetActive (false);
					spawnG01.activeSpawns [i2] = null;
					// powerup is deactivated on each conversion; if no obstacle is found, it is
					// left as it is.
					powerup.SetActive (false);
					activeObj = null;
					// The replacement comes from the collectable pool and takes over the emptied
					// slot, so later clears and Hearts calls treat it like any other placed
					// object.
					activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();
					spawnG01.activeSpawns [i2] = activeObj.transform;
					// Positioned at the hearts instance and parented to the obstacle's old holder,
					// so that holder stays occupied for later placements.
					activeObj.transform.position = hHearts.transform.position;
					activeObj.transform.parent = holder;
					activeObj.SetActive(true);

					if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
						activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
					}
					// Setting i2 to 4 ends the for loop after this conversion. Through the i2 != 4
					// tests, it also skips the remaining groups at this index.
					i2 = 4;
				}
				// The i2 != 4 test stops a second conversion in the same round once a group above
				// has converted.
				if (i2 != 4 && spawnG02.activeSpawns [i2] != null && spawnG02.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().isObstacle) {
					
					Transform holder = spawnG02.activeSpawns [i2].parent;
					GameObject hHearts = Instantiate (goHearts, spawnG02.activeSpawns [i2]);
					hHearts.transform.parent = null;
					hHearts.transform.localScale = new Vector3 (1,1,1);
				
					spawnG02.activeSpawns [i2].gameObject.transform.parent = spawnG02.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().parent;
					spawnG02.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
					spawnG02.activeSpawns [i2].gameObject.SetActive (false);
					spawnG02.activeSpawns [i2] = null;
					powerup.SetActive (false);
					activeObj = null;
					activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();
					spawnG02.activeSpawns [i2] = activeObj.transform;
					activeObj.transform.position = hHearts.transform.position;
					activeObj.transform.parent = holder;
					activeObj.SetActive(true);

					if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
						activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
					}
					i2 = 4;
				}
				if (i2 != 4 && spawnG03.activeSpawns [i2] != null && spawnG03.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().isObstacle) {
					
					Transform holder = spawnG03.activeSpawns [i2].parent;
					GameObject hHearts = Instantiate (goHearts, spawnG03.activeSpawns [i2]);
					hHearts.transform.parent = null;
					hHearts.transform.localScale = new Vector3 (1,1,1);
					
					spawnG03.activeSpawns [i2].gameObject.transform.parent = spawnG03.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().parent;
					spawnG03.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
					spawnG03.activeSpawns [i2].gameObject.SetActive (false);
					spawnG03.activeSpawns [i2] = null;
					powerup.SetActive (false);
					activeObj = null;
					activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();
					spawnG03.activeSpawns [i2] = activeObj.transform;
					activeObj.transform.position = hHearts.transform.position;
					activeObj.transform.parent = holder;
					activeObj.SetActive(true);

					if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
						activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
					}
					i2 = 4;
				}
				if (i2 != 4 && spawnG04.activeSpawns [i2] != null && spawnG04.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().isObstacle) {
					
					Transform holder = spawnG04.activeSpawns [i2].parent;
					GameObject hHearts = Instantiate (goHearts, spawnG04.activeSpawns [i2]);
					hHearts.transform.parent = null;
					hHearts.transform.localScale = new Vector3 (1,1,1);
					
					spawnG04.activeSpawns [i2].gameObject.transform.parent = spawnG04.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().parent;
					spawnG04.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
					spawnG04.activeSpawns [i2].gameObject.SetActive (false);
					spawnG04.activeSpawns [i2] = null;
					powerup.SetActive (false);
					activeObj = null;
					activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();
					spawnG04.activeSpawns [i2] = activeObj.transform;
					activeObj.transform.position = hHearts.transform.position;
					activeObj.transform.parent = holder;
					activeObj.SetActive(true);

					if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
						activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
					}
					i2 = 4;
				}
				if (i2 != 4 && spawnG05.activeSpawns [i2] != null && spawnG05.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().isObstacle) {

					Transform holder = spawnG05.activeSpawns [i2].parent;
					GameObject hHearts = Instantiate (goHearts, spawnG05.activeSpawns [i2]);
					hHearts.transform.parent = null;
					hHearts.transform.localScale = new Vector3 (1,1,1);
					
					spawnG05.activeSpawns [i2].gameObject.transform.parent = spawnG05.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().parent;
					spawnG05.activeSpawns [i2].gameObject.GetComponent<SCR_ObjectController> ().DespawningFunct ();
					spawnG05.activeSpawns [i2].gameObject.SetActive (false);
					spawnG05.activeSpawns [i2] = null;
					powerup.SetActive (false);
					activeObj = null;
					activeObj = SCR_Op_Collectables.current.GetPooledObjectCol ();
					spawnG05.activeSpawns [i2] = activeObj.transform;
					activeObj.transform.position = hHearts.transform.position;
					activeObj.transform.parent = holder;
					activeObj.SetActive(true);

					if (activeObj.GetComponent<SCR_ObjectController> ().isColRing && puMagActive) {
						activeObj.GetComponent<SCR_ObjectController> ().magnetized = true;
					}
					i2 = 4;
				}
			}
			// One unit is used whether or not an obstacle was found, so the while loop always
			// ends.
			curAddRings -= 1;
		}
	}
}
