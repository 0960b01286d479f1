/*
 * Moves the character along a list of waypoint objects one segment at a time. DoMove starts an
 * iTween value tween from 0 to 1, MoveUpdate lerps the position on each update, and MoveFinish
 * advances currentPath and calls DoMove again until the last entry. While moving, AttachMassPoint
 * keeps respawning a mass-point object joined to the object being climbed. In reverse the list is
 * walked from its last entry back to the first. Entering a WinZone trigger runs a scripted walk to
 * the level platform and, when more levels remain, on to the next start position, using the shared
 * Controller and the static flags isJackReady and ifNextScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JackClimb : MonoBehaviour {
    public GameObject[] testPath;
	/// <summary>
	/// Seconds between respawns of the mass point in AttachMassPoint.
	/// </summary>
	public float attachInterval = 0.8f;
    /// <summary>
    /// Gates the Space key in Update. It is cleared when a climb starts and set again when a
    /// reverse trip ends, or when a level transition finishes while Grow.StalkReady is true.
    /// </summary>
    public bool moveEnable;
    public GameObject massPointPrefab;
    public GameObject CloudParticle_prefab;
    public float testSpeed = 1f;
    /// <summary>
    /// Overwritten every Update from whether the last testPath entry has grown, so the inspector
    /// value only matters until the first frame.
    /// </summary>
    public bool isReverse = true;

    private GameObject attachedObject;
    private GameObject massPoint;
	private GameObject ResetIcon;

    private List<GameObject> path = new List<GameObject>();
    /// <summary>
    /// Index of the current segment; in reverse the entry used is path.Count - 1 - currentPath.
    /// </summary>
    private int currentPath;
    private float speed;
    /// <summary>
    /// Position at the start of the current segment, used as the lerp origin in MoveUpdate.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Keeps the AttachMassPoint loop alive; clearing it ends the loop at its next wake-up.
    /// </summary>
    private bool isAttachMass;
    /// <summary>
    /// Set when a forward climb arrives at the last entry; Update then pins the character to that
    /// entry's CrawlStartPoint.
    /// </summary>
    private bool ifFollowEndPoint;
    private bool ifReachPlatform;
    /// <summary>
    /// Static, so other scripts can read these without a reference. ifNextScene is raised after the
    /// last level's platform is reached, and isJackReady is false during the win sequence.
    /// </summary>
    public static bool ifNextScene;
    public static bool isJackReady = true;

    private Controller ctrl;
	private WaterCan watercan;

    void Start() {
        ctrl = GameObject.Find("Controller").GetComponent<Controller>();

        // Levels is indexed with curLevelNum - 1, so curLevelNum is one-based; the same indexing
        // is used throughout.
        this.transform.position = ctrl.Levels[ctrl.curLevelNum - 1].transform.FindChild("JackStartPos").position;
        ResetIcon = GameObject.Find("ResetIcon");
		ResetIcon.renderer.enabled = false;
		ResetIcon.collider.enabled = false;

        // ResetPath writes slots 0 and 1 of testPath, so testPath needs at least two entries.
        ResetPath(ctrl.curLevelNum);
		speed = testSpeed;
        path = new List<GameObject>(testPath);
	}

    void Update() {
        Debug.Log(isJackReady);
        //FollowSeedTip
        if (ifFollowEndPoint) {
            // Copies only x and y of the tip's CrawlStartPoint and keeps this object's own z.
            transform.position = new Vector3(path[path.Count-1].transform.FindChild("model").FindChild("CrawlStartPoint").position.x,
                                                path[path.Count-1].transform.FindChild("model").FindChild("CrawlStartPoint").position.y,
                                                transform.position.z);
        }
        // Example: while TargetBranch has not grown, isReverse becomes true and a Space press
        // climbs to the branch and back. Once it has grown, the climb goes forward and ends on the
        // tip.
        if (testPath[testPath.Length - 1].GetComponent<Grow>().ifGrown) {
            isReverse = false;
        } else {
            isReverse = true;
        }

        if (Input.GetKeyDown(KeyCode.Space) && moveEnable) {
            Debug.Log("start climb");

            moveEnable = false;
            Grow.EnableBranchChange = false;
            Debug.Log(path[path.Count-1].transform.parent.parent.parent);
            Debug.Log(path[path.Count - 1].GetComponent<Grow>().ifGrown);
            Debug.Log(isReverse);
            
            Move(isReverse);
        }

        // Starts a reverse trip without checking or clearing moveEnable.
        if (Input.GetKeyDown(KeyCode.G)) {
            Debug.Log("G");
            Move(true);
        }
    }

    /// <summary>
    /// Each pass destroys the old mass point and spawns a new one at the current position, with its
    /// FixedJoint connected to attachedObject's rigidbody, so the joint moves with the character
    /// every attachInterval seconds.
    /// </summary>
    private IEnumerator AttachMassPoint() {
        isAttachMass = true;

        while (isAttachMass) {
            Destroy(massPoint);
            massPoint = Instantiate(massPointPrefab, this.transform.position, Quaternion.identity) as GameObject;
            massPoint.GetComponent<FixedJoint>().connectedBody = attachedObject.rigidbody;
            yield return new WaitForSeconds(attachInterval);
        }
    }

    /// <summary>
    /// Rebuilds path from testPath on each call, so any path set through the three-argument
    /// overload is replaced.
    /// </summary>
    public void Move(bool isReverse) {
        path = new List<GameObject>(testPath);
        Move(path, speed, isReverse);
        Debug.Log("path: " + path[0].transform.parent);
    }
    
    public void Move(List<GameObject> path, float speed, bool isReverse) {
        this.path = path;
        this.speed = speed;

        // DoMove runs first because it assigns attachedObject, which AttachMassPoint reads on its
        // first pass before it yields.
        DoMove(isReverse);
        StartCoroutine(AttachMassPoint());
    }

    void DoMove() {
        DoMove(false);
    }

    /// <summary>
    /// Called once per segment, first from Move and then from MoveFinish after each increment of
    /// currentPath. The tween time is distance over speed; for example, 4 units at speed 2 gives 2
    /// seconds.
    /// </summary>
    void DoMove(bool isReverse) {
        Debug.Log("do move");
        Debug.Log("path.Count: " + path.Count);
        this.isReverse = isReverse;
        transform.rotation = new Quaternion(0, 1, 0, 0);
        animation.Play("climb");
        float t;
        if (!isReverse) {
            // An index past the end, or an empty path, resets currentPath and stops mass-point
            // respawning without starting a tween.
            if (currentPath > path.Count - 1 || (path.Count == 0)) {
                currentPath = 0;
                isAttachMass = false;
                return;				
            }

            // On the last entry going forward: if it has grown, the target is its CrawlStartPoint
            // and the character walks, facing toward LevelWinPoint depending on which side of it
            // the character is on. Otherwise the target is the entry's own position.
            if (currentPath == path.Count - 1) {
                Debug.Log("ON BRANCH");
                Vector3 targetPos;
                if (path[currentPath].GetComponent<Grow>().ifGrown) {
                    Vector3 WinPos = ctrl.Levels[ctrl.curLevelNum - 1].transform.FindChild("Platform").FindChild("LevelWinPoint").position; 
                    if (transform.position.x - WinPos.x < 0) {
                        transform.rotation = new Quaternion(0, 0.7f, 0, -0.7f);
                    }
                    else {
                        transform.rotation = new Quaternion(0, 0.7f, 0, 0.7f);
                    }
                    animation.Play("walk");

                    targetPos = path[currentPath].transform.FindChild("model").FindChild("CrawlStartPoint").position;
                } else {
                    targetPos = path[currentPath].transform.position;
                }
                attachedObject = path[currentPath];
                t = Vector3.Distance(targetPos, transform.position) / speed;
                
            } else {
                Debug.Log("domove: currentpath:" + currentPath);

                // Middle segment: the character hangs on path[currentPath] while it moves to
                // path[currentPath + 1].
                attachedObject = path[currentPath];
                Vector3 targetPos = path[currentPath + 1].transform.position;
                
                t = Vector3.Distance(targetPos, transform.position) / speed; 
            }

            startPos = transform.position;
            // iTween calls MoveUpdate and MoveFinish by name through onupdate and oncomplete, so
            // these public names and signatures must stay as they are.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0,  "to", 1, "time", t, "easetype", iTween.EaseType.linear, 
                                               "onupdate", "MoveUpdate", "oncomplete", "MoveFinish"));
        } else {
            if (currentPath > path.Count-1 || (path.Count == 0)) {
                currentPath = 0;
                isAttachMass = false;
                return;				
            }
            Debug.Log("domove: currentpath:" + currentPath);

			// Reverse example with two entries: currentPath 0 targets path[1], then currentPath 1
			// targets path[0], the start position.
			attachedObject = path[path.Count-1-currentPath];
            Vector3 targetPos = path[path.Count-1-currentPath].transform.position;

            t = Vector3.Distance(targetPos, transform.position) / speed;

            startPos = transform.position;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0,  "to", 1, "time", t, "easetype", iTween.EaseType.linear, 
                                               "onupdate", "MoveUpdate", "oncomplete", "MoveFinish"));
        }
    }

    /// <summary>
    /// Recomputes the target DoMove chose on every update, so a target that moves during the tween
    /// is still reached when rate hits 1; rate runs linearly from 0 to 1.
    /// </summary>
    public void MoveUpdate(float rate) {
        Vector3 targetPos;

        if (!isReverse) {
            if (currentPath == path.Count - 1) {
                if (path[currentPath].GetComponent<Grow>().ifGrown) {
                    targetPos = path[currentPath].transform.FindChild("model").FindChild("CrawlStartPoint").position;
                } else {
                    targetPos = path[currentPath].transform.position;
                }
            } else {
                targetPos = path[currentPath + 1].transform.position;
            }
        } else {
            targetPos = path[path.Count-1-currentPath].transform.position;
        }

        float zPos = transform.position.z;
        Vector3 lerpPos = Vector3.Lerp(startPos, targetPos, rate);
        // z is held so the character stays in its own depth plane.
        lerpPos.z = zPos;
        transform.position = lerpPos;
    }

    /// <summary>
    /// Called when a segment's tween completes. At the last index, a reverse trip gives control
    /// back (moveEnable, branch change) and removes the mass point, while a forward trip starts
    /// following the tip and schedules the reset icon. Otherwise it advances one segment.
    /// </summary>
    public void MoveFinish() {        
        if (currentPath == path.Count-1) {
            if (isReverse) {
                moveEnable = true;
        				Grow.EnableBranchChange = true;
                currentPath = 0;
                isReverse = false;
                isAttachMass = false;
                Destroy(massPoint);
            } else {
                ifFollowEndPoint = true;
                StartCoroutine(EnableResetIcon());
            }
            transform.rotation = new Quaternion(0, 0, 0, 1);
            animation.Play("idle");

        } else {
            currentPath++;
            DoMove(isReverse);
        }
    }

    /// <summary>
    /// The half-second wait lets the WinZone trigger set ifReachPlatform first. If it has not, the
    /// character's collider and branch changes are disabled and the icon is shown at the level's
    /// ResetIconPos until ResetJack and DisableResetIcon undo this.
    /// </summary>
    IEnumerator EnableResetIcon(){
		yield return new WaitForSeconds(0.5f);
  		if(!ifReachPlatform){
			collider.enabled = false;
			Grow.EnableBranchChange = false;
			ResetIcon.transform.position = ctrl.Levels[ctrl.curLevelNum - 1].transform.FindChild("ResetIconPos").position;
	  		ResetIcon.renderer.enabled = true;
			ResetIcon.collider.enabled = true;
  		}
	}

    /// <summary>
    /// Runs as a coroutine. It stops the current tween and mass point, walks to LevelWinPoint over
    /// 2 seconds and idles 1 second. Then it either carries the platform to the next level or, on
    /// the last level, raises ifNextScene; for example, curLevelNum 3 with 3 levels skips the
    /// transition.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "WinZone") {
            isJackReady = false;
            Debug.Log("enter win zone");
            ifFollowEndPoint = false;
            ifReachPlatform = true;
            ResetIcon.GetComponent<ResetIcon>().DisableResetIcon();
            Debug.Log("enter win zone");
            currentPath = 0;
            iTween.Stop(gameObject);
            isAttachMass = false;
            Destroy(massPoint);
            
			Transform curLevelPlatform = ctrl.Levels[ctrl.curLevelNum - 1].transform.FindChild("Platform");
            Vector3 WinPos = ctrl.Levels[ctrl.curLevelNum - 1].transform.FindChild("Platform").FindChild("LevelWinPoint").position;

            animation.Play("walk"); 
            if (transform.position.x - WinPos.x < 0) {
                transform.rotation = new Quaternion(0, 0.7f, 0, -0.7f);
            }
            else {
                transform.rotation = new Quaternion(0, 0.7f, 0, 0.7f);
            }
            
            iTween.MoveTo(gameObject, iTween.Hash("position", curLevelPlatform.FindChild("LevelWinPoint").position,  "time", 2f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);

            transform.rotation = new Quaternion(0, 0, 0, 1);
            animation.Play("idle"); 
            yield return new WaitForSeconds(1f);
            ifReachPlatform = false;
            Debug.Log(ctrl.curLevelNum );
            if (ctrl.curLevelNum < ctrl.Levels.Length) {
                // Parenting the platform to the character makes it travel along with the following
                // MoveTo calls.
                curLevelPlatform.parent = gameObject.transform;
				ctrl.ifNextLevel = true;
				yield return new WaitForSeconds(2f);

                Debug.Log(ctrl.curLevelNum  + " level length+ " + ctrl.Levels.Length);
				// Levels is read again after ctrl.ifNextLevel is set and the wait, so the
				// destination depends on curLevelNum at that moment.
				Transform curLevel = ctrl.Levels[ctrl.curLevelNum -1].transform;
                
                
				iTween.MoveTo(gameObject, iTween.Hash("position", curLevel.transform.FindChild("LevelStartPos").position, "time", 4f, "easetype", iTween.EaseType.linear));
				// Waits half a second longer than the 4-second move, so the move completes before
				// the cloud spawns and the platform is destroyed.
				yield return new WaitForSeconds(4.5f);
				
				// Spawned 1 unit below the character.
				Instantiate(CloudParticle_prefab, new Vector3(transform.position.x, transform.position.y - 1f, transform.position.z), new Quaternion(0,0,0,0));
                Destroy(curLevelPlatform.gameObject);
                
				yield return new WaitForSeconds(1f);
                Vector3 StartPos = curLevel.transform.FindChild("JackStartPos").position;

                if (transform.position.x - StartPos.x < 0) {
                    transform.rotation = new Quaternion(0, 0.7f, 0, -0.7f);
                }
                else {
                    transform.rotation = new Quaternion(0, 0.7f, 0, 0.7f);
                }

                animation.Play("walk");   
				
                iTween.MoveTo(gameObject, iTween.Hash("position", curLevel.transform.FindChild("JackStartPos").position, "time", 3f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(3f);
                
                transform.rotation = new Quaternion(0, 0, 0, 1);
                animation.Play("idle");  

                isJackReady = true;
                // Control comes back only if the stalk reports ready; otherwise moveEnable stays
                // false.
                if (Grow.StalkReady) {
                    moveEnable = true;
                }
            } else {
                ifNextScene = true;
            }
        }
    }

    /// <summary>
    /// Slot 0 becomes the level's JackStartPos and slot 1 its TargetBranch, and later entries are
    /// kept. isReverse is set to true, though Update recomputes it every frame.
    /// </summary>
    public void ResetPath(int curLevelNum) {
        testPath[0] = ctrl.Levels[curLevelNum - 1].transform.FindChild("JackStartPos").gameObject;
        testPath[1] = ctrl.Levels[curLevelNum - 1].transform.FindChild("Root").FindChild("Branches").FindChild("TargetBranch").gameObject;

        path = new List<GameObject>(testPath);
        currentPath = 0;
        isReverse = true;
    }
	
	/// <summary>
	/// Undoes a forward climb: removes the mass point, stops following the tip, returns to
	/// JackStartPos and re-enables the collider that EnableResetIcon turned off.
	/// </summary>
	public void ResetJack(){
		Destroy(massPoint);

		isJackReady = false;
		ifFollowEndPoint = false;
		isAttachMass = false;
		this.transform.position = ctrl.Levels[ctrl.curLevelNum - 1].transform.FindChild("JackStartPos").position;
		currentPath = 0;
		
		isJackReady = true;
		Grow.EnableBranchChange = true;
   	ifReachPlatform = false;
   	isReverse = false;
   	collider.enabled = true;
	}
}
