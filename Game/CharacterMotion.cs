/*
 * Turns the character to face the direction of horizontal input, and passes the size of that input
 * to the animator's Forward parameter every frame.
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        float horiInput = Input.GetAxis("Horizontal");

        Vector3 m_curRot = transform.localEulerAngles;

        // With zero input neither branch runs, so the character keeps its last facing.
        if(horiInput < 0)
        {
            m_curRot.y = 180;
        }
        else if(horiInput > 0)
        {
            m_curRot.y = 0;
        }
        transform.localRotation = Quaternion.Euler(m_curRot);
        animator.SetFloat("Forward", Mathf.Abs(horiInput));
    }
}
