using UnityEngine;

public class CharacterMotion : MonoBehaviour
{
    Animator animator;
	// Use this for initialization
	void Start ()
	{
	    animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{

	    // Only the sign of the input is used to turn, while its size drives the blend.
	    float fInput = Input.GetAxis("Horizontal");
	    Vector3 V = transform.localEulerAngles;
	    if (fInput < 0)
	        V.y = 180;
	    else if (fInput > 0)
	        V.y = 0;

	    // At zero input the current yaw is kept, so the character keeps facing its last direction.
	    transform.localRotation = Quaternion.Euler(V);
        // Abs makes moving left and right feed the same Forward value.
        animator.SetFloat("Forward", Mathf.Abs(fInput));
	}
}
