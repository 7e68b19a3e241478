using UnityEngine;

// Held by CarControlerScript; nothing calls it yet.
public class highscore_manager : MonoBehaviour {
}
