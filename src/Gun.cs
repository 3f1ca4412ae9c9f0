using UnityEngine;

public class Gun : MonoBehaviour {
	/// <summary>
	/// Seconds since the last accepted shot; it starts at zero, so the gun also counts as reloading
	/// for its first reloadTime seconds.
	/// </summary>
	internal float loadingTime;
	internal float reloadTime = 0.5f;
   
	public bool Reloading {
		get {
			// Still reloading until loadingTime reaches reloadTime, e.g. 0.3 of 0.5 seconds is
			// reloading.
			if (loadingTime < reloadTime) {
				return true;
			} else {
				return false;
			}
		}
	}


    public virtual AudioClip FireSoundClip() {
       return ResourcesData.Instance.fireMachingunSoundClip;
    }


    public virtual GameObject FireEffect() {
        return ResourcesData.Instance.machingunFire;
    }


    public virtual void Fire(bool isFakeShot, GameUnit owner)
    {
       
        if (Reloading)
        {
            return;
        }


        // Restarting the timer limits accepted shots to one per reloadTime.
        loadingTime = 0;
    }

   

	public virtual void Init()
    {
      
	}
	
	void Start () {
        
	}

	internal virtual void Update () {
		// Grows by each frame's elapsed time until Fire resets it.
		loadingTime += Time.deltaTime;
	
	}
}
