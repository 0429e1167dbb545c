/*
 * On Awake, keeps this GameObject across scene loads and sets the target frame rate to 60.
 */
using UnityEngine;

namespace ELNOVO.util{
public class Dontdestroy : MonoBehaviour{
    void Awake () {
        DontDestroyOnLoad(gameObject);
		
		Application.targetFrameRate = 60;
    }
}
}
