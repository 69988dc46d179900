/*
 * Latches a jumpscare once anything on playermask enters a 5-unit sphere around SphereCheck, then
 * plays it and reloads the first scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class VentorJumpscare : MonoBehaviour
{
    public bool jumpscare;
    public GameObject JCamera;
    public GameObject JumpscareE;
    public Animator VentorJAnim;
    public Transform SphereCheck;
    public LayerMask playermask;
    // Start is called before the first frame update
    void Start()
    {
        VentorJAnim = JumpscareE.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Physics.CheckSphere(SphereCheck.position, 5f, playermask))
        {
            jumpscare = true;
        }

        // The flag is never cleared here, so the animation bool, the camera and the SceneReset
        // start repeat every frame until the reload.
        if (jumpscare)
        {
            VentorJAnim.SetBool("VJumpscare", true);
            JCamera.SetActive(true);
            StartCoroutine("SceneReset");
        }
    }
    IEnumerator SceneReset()
    {
        yield return new WaitForSeconds(8f);
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);
        StopCoroutine("SceneReset");
    }
}
