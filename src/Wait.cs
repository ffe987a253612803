/*
 * Loads the scene named by the static NextScene 0.3 seconds after starting.
 */
using UnityEngine;
using System.Collections;

public class Wait : MonoBehaviour {
  public static string NextScene = "MainMenu";

    IEnumerator Start(){


        yield return new WaitForSeconds(0.3f);
        Application.LoadLevel(NextScene);
    }
}
