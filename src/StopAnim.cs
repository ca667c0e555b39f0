using UnityEngine;

public class StopAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Stop()
    {
        // Deactivating the object also hides its children and stops their updates.
        this.gameObject.SetActive(false);
    }
}
