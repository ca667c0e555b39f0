/*
 * Plays "LoadStage" on start and "LoadStage2" when the player asks to change stage. On stage 0
 * that is a held down-arrow key or an upward drag of more than 300 pixels; on stage 1 it is an
 * up-arrow key or a downward drag of the same size. Drags also hide the banner ad. NextScene loads
 * the scene at index nextScene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using EasyMobile;
using DG.Tweening;
using LionKit;



public class SwitchStage : MonoBehaviour
{

  public GameObject player;
  public GameObject Home;

  private float Center;
  private float StartPos;
  private bool isActive;

   public Vector2 startPos;
   public Vector2 direction;
   public int currentScene;
   public int nextScene;
    public int stage;

    void Start() 
    {
         GetComponent<Animator>().Play("LoadStage");

    Center = Screen.height / 2;
    StartPos = Screen.height / 3;
  }

    void Update()
    {
        // GetKey is true on every frame the key is held, so Play is called on each of those
        // frames.
        if(Input.GetKey(KeyCode.DownArrow) && stage == 0)
        {
            Debug.Log("Ok");
            GetComponent<Animator>().Play("LoadStage2");
        }
        if(Input.GetKey(KeyCode.UpArrow) && stage == 1)
        {
            Debug.Log("Ok");
            GetComponent<Animator>().Play("LoadStage2");
        }

       if (Input.touchCount > 0)
       {
            Touch touch = Input.GetTouch(0);
    
            switch (touch.phase)
            {
            case TouchPhase.Began:
                startPos = touch.position;
        
                break;
            
           case TouchPhase.Moved:
                // direction is measured from where the touch began, and screen y grows upward, so
                // a positive y is an upward drag.
                direction = touch.position - startPos;
            
                if(direction.y > 300 && stage == 0)
                {
                    GetComponent<Animator>().Play("LoadStage2");
                    Advertising.HideBannerAd();
                }
                if(direction.y < -300 && stage == 1)
                {
                    GetComponent<Animator>().Play("LoadStage2");
                    Advertising.HideBannerAd();
                }
                break;
            
            case TouchPhase.Ended:
                break;
        }
      }

    } 

    public void NextScene()
    {
       SceneManager.LoadScene(nextScene);
    }
}
