using UnityEngine;

public class GameEndAminations : MonoBehaviour 
{

    Quaternion desiredRotation;
    public float yDeg;
    public float xDeg = 360;
    public float speed = 1.0f;

    public GameObject ParticleEffect;

    public GameObject Player;
    public GameObject PlayerChild;

    /// <summary>
    /// Needs an RCC_Camera with a playerCar on this object and PlayerChild assigned, or Start throws.
    /// </summary>
    void Start() 
    {
        //Grab player
        Player = GetComponent<RCC_Camera>().playerCar.gameObject;
        //parent the empty scriptholder ("child") to the player
        PlayerChild.transform.parent = Player.transform;
        //turn off the camera script, so that the camera does not move
        GetComponent<RCC_Camera>().enabled = false;
        //parents this script's holder to the child, so that it has the rotation of the empty object,and just can easily turn like that
        transform.parent = PlayerChild.transform;
        // The field is replaced by the spawned copy, so Update moves that copy and not the prefab.
        if (ParticleEffect != null)
        {
            //Instantiate the particles on the ground, so that they can be on-top,no take dmg,and the effect looks cool
            ParticleEffect = Instantiate(ParticleEffect, Player.transform.position, Quaternion.identity);

        }


        
    }



    void Update()
    {
        // Only position is copied each frame, so the effect keeps its spawn rotation.
        if (ParticleEffect != null)
        {
            //Move the particle effect of the previous instacnce to keep it under the player
            ParticleEffect.transform.position = Player.transform.position;
        }
    }
}
