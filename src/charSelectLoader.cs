/*
 * Hides its object on Awake; each later enable starts an endless linear iTween spin about z.
 */
using UnityEngine;

public class charSelectLoader : MonoBehaviour {

    void Awake()
    {
        gameObject.SetActive(false);

       
    }

    void OnEnable()
    {
        iTween.RotateBy(gameObject, iTween.Hash(
            "z", 1f,
            "looptype", iTween.LoopType.loop,
            "easetype", "linear"
            ));
    }
        
}
