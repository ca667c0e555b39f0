using UnityEngine;


public class NoNetwork : MonoBehaviour{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows this object only when there is no connection; if the network is up, nothing changes.
    /// </summary>
    public void DetectNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            gameObject.SetActive(true);

        }


    }
}
