/*
 * Stores this object's name under the carChoice preference when it is active; the level scripts
 * match that name against their car list. While startShad is set, each physics step moves the
 * projector using the sun and car directions.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;   // Required when using Lists

public class Customizations : MonoBehaviour 
{
    public GameObject body;

    public Color color;

    public bool ColorFlag;

    public bool selecting;

    public string currentCar = string.Empty;

    public void chkSelectingCar()
    {
        if(this.gameObject.activeSelf)
        {
            currentCar = this.gameObject.name;

            PlayerPrefs.SetString("carChoice", currentCar);
        }
    }

    public Projector projector;

    public GameObject sunObject;

    public bool startShad;
    
    void FixedUpdate()
    {
        if(startShad)
        {
            // Get the sun rays
            Ray sunR = new Ray(sunObject.transform.position, sunObject.transform.forward);

            Ray carR = new Ray(transform.position, transform.forward);

            // Example: sun forward (0.6, -0.8, 0) and car forward (0, 0, 1) give x -0.6 and z 0; y
            // is kept.
            projector.gameObject.transform.localPosition = new Vector3(sunR.direction.x * carR.direction.z * -1,
            projector.gameObject.transform.localPosition.y, sunR.direction.z * carR.direction.z);
        }
    }

    
   
}
