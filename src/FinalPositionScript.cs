/*
 * Runs a parking spot. While the Player collider is inside this trigger, a radial image fills over
 * about one second. When it is full, every bus is snapped onto the spot and frozen, the view
 * switches to the parking camera, and passengers start walking 1.5 seconds later. Leaving the
 * trigger hides the image and resets the fill. Once the static PassengerCount equals 1, Update
 * asks GameplayScript to show level completion, and a flag stops that from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
public class FinalPositionScript : MonoBehaviour
{
    private bool isInParkingPosition;
    private bool isReadyTostartParking;
    public Image parkingImage;
    public GameObject MainCamera;
    public GameObject ParkingCamera;
    public GameObject[] Buses;
    public static int PassengerCount;
    private bool isPassengerIsInTheBus;
    public GameObject Characters;
    void Start()
    {
        // Start needs a "Cars" object with at least four children and a Buses array with at least
        // four slots; child i fills slot i.
        GameObject temp = GameObject.Find("Cars");
        for (int i = 0; i < 4; i++)
        {
            Buses[i] = temp.transform.GetChild(i).gameObject;
        }
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
    }
    void Update()
    {

        if (isInParkingPosition == true)
        {
            if (parkingImage.fillAmount >= 1 && isReadyTostartParking == false)
            {
                ActivateParking();
            }
            else
            {
                if (isReadyTostartParking == false)
                {
                    // The fill grows by frame time, so at 60 fps it gains about 0.0167 per frame
                    // and reaches 1 after roughly one second.
                    parkingImage.fillAmount = parkingImage.fillAmount + Time.deltaTime;
                }
            }
        }

        if (PassengerCount == 1)
        {
            if (isPassengerIsInTheBus == false)
            {
                DriveBusAgain();
            }
        }
    }
    private void DriveBusAgain()
    {
        isPassengerIsInTheBus = true;
        GameObject.FindObjectOfType<GameplayScript>().ShowGameComplete();
    }
    private void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        // Setting this first stops Update from filling again or calling ActivateParking a second
        // time.
        isReadyTostartParking = true;

		foreach (GameObject vehicle in Buses)
				{
						// Each bus keeps its own height but takes this spot's x, z and rotation,
						// and turning kinematic stops physics from moving it afterwards.
						vehicle.transform.position = new Vector3 (transform.position.x, vehicle.transform.position.y, transform.position.z);
						vehicle.transform.rotation = transform.rotation;
						vehicle.GetComponent<Rigidbody> ().isKinematic = true;
				}

        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        transform.Find("arrow").gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
        Invoke("DoorOpenButtonClicked", 1.5f);
    }
    public void DoorOpenButtonClicked()
    {
        Characters.SetActive(true);
        GameObject go = transform.Find("Characters").gameObject;
        go = go.transform.GetChild(0).gameObject;
        go.GetComponent<Animator>().SetBool("walk", true);

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }
}
