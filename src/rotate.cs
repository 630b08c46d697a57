using UnityEngine;

public class rotate : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

   


    // Update is called once per frame
    void Update()
    {
        // Objects tagged Player spin slowly about y; all others spin about x. Rates are per frame,
        // not per second.
        if(this.tag=="Player")
        transform.Rotate(0, 0.3f, 0);
        else
       transform.Rotate(1,0, 0);
    }

   
}
