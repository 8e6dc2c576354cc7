using UnityEngine;
using UnityEngine.UI;

public class addMusicManager : MonoBehaviour
{
	void Awake()
	{
            // Adds audioManager only when no instance exists, keeping one shared manager.
            if (audioManager.GetInstance() == null)
        {
			gameObject.AddComponent(typeof(audioManager));
        }

	}

        // Update is called once per frame
    void Update()
	{
	}


}
