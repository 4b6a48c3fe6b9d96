using UnityEngine;

public class Shoot : MonoBehaviour
{
    public float coolDown = 1.0f;
    public float coolDownTimer;
    public int recoilForce = 10;
    public GameObject bulletPrefab;
    public Transform shootingPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fires at most once per coolDown seconds; the timer starts at 0, so the first shot comes
        // on the first frame.
        if(coolDownTimer < Time.time){
            ShootingTrap(); coolDownTimer = Time.time + coolDown;
        }
    }
    void ShootingTrap()
    {
        float trapAngle = 0;
        // The bullet is given no velocity here and always gets the same fixed rotation.
        Instantiate(bulletPrefab, shootingPoint.position, Quaternion.Euler(new Vector3(0f,0f,trapAngle)));
    }
}
