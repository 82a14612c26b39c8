/*
 * Runs the player's car. Start replaces the inspector stats with CarManager's upgraded values and
 * finds the HUD. Update moves the car along x at a slowly growing speed, and TurnLeft and
 * TurnRight shift it along z within ±4.5. When health reaches 0, TakeDamage calls Defeat, which
 * saves progress, shows the explosion and destroys the car. Preview copies skip the runtime setup
 * and movement, and isPaused freezes movement and mutes the car's audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
    public float maxSpeed = 80f;
    public float initialSpeed = 10f;
    public float turnSpeed = 10f;
    public int sellPrice;
    public int sellDiamondsPrice;
    public float initialHealth;
    public float brakingSystemPower;
    public float brakingSystemReloadTime;
    public Animator animator;
    public Image healthImage;
    public Text healthText;
    public GameObject defeatScreen;
    public int price;
    public int diamondsPrice;
    public string title;
    public bool isPreview = false;
    public bool isPaused;
    private Explosion explosion;
    private AudioClip explosionSound;
    
    public int developCarIndex;
    public Key key;
    private float health;
    private RoadController roadController;
    private CarManager carManager;
    private AudioSource audioSource;
    private SettingsManager settingsManager;

    /// <summary>
    /// Runs in Awake, before any Start, so key is set even on preview copies whose Start returns
    /// early.
    /// </summary>
    private void Awake()
    {
        key = FindObjectOfType<Key>();
    }
    void Start()
    {

        if (isPreview)
        {
            return;
        }
        carManager = FindObjectOfType<CarManager>();
        // Upgraded stats replace the inspector values. BrakingSystem reads the upgraded reload time
        // from CarManager itself, so the order of the two Starts does not matter.
        CarManager.CarRef upgradedCarRef = carManager.GetUpgradedCarRef(developCarIndex);
        
        initialHealth = upgradedCarRef.health;
        turnSpeed = upgradedCarRef.turnSpeed;
        brakingSystemPower = upgradedCarRef.brakePower;
        brakingSystemReloadTime = upgradedCarRef.brakeReload;
        defeatScreen = FindObjectOfType<DefeatScreen>().gameObject;
        defeatScreen.SetActive(false);
        health = initialHealth;
        animator = GetComponent<Animator>();
        healthImage = FindObjectOfType<HealthImage>().GetComponent<Image>();
        healthText = FindObjectOfType<HealthText>().GetComponent<Text>();
        UpdateHealth();

        roadController = FindObjectOfType<RoadController>();

        // Clears obstacles relative to the car's current position every 5 seconds, starting after
        // a 1 second delay.
        InvokeRepeating("ClearObstacles", 1, 5);

        // 70% of the price, rounded down: price 250 gives 175.
        sellPrice = price * 70 / 100;

        settingsManager = FindObjectOfType<SettingsManager>();
        audioSource = GetComponent<AudioSource>();
        // The explosion object is reused from RoadController; Defeat moves it to the car and
        // activates it.
        explosion = roadController.explosion;
        explosionSound = roadController.explosionSound;
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.GameActive;
    }

    void ClearObstacles()
    {
        if (isPreview)
        {
            return;
        }
        roadController.ClearWrongObstacles(transform.position);
    }


    // Update is called once per frame
    void Update()
    {
        if (isPaused)
        {
            audioSource.volume = 0;
            return;
        }
        if (isPreview)
        {
            return;
        }
        // Speed grows by 0.2% of itself per second while at or below maxSpeed, so at speed 10 it
        // gains 0.02 per second. The check comes before the step, so speed can end slightly above
        // maxSpeed.
        if (initialSpeed <= maxSpeed)
        {
            initialSpeed += (initialSpeed / 500) * Time.deltaTime;
            turnSpeed += (turnSpeed / 500) * Time.deltaTime;
        }
        transform.position += Vector3.right * initialSpeed * Time.deltaTime;
        if (settingsManager.soundsVolume != audioSource.volume)
        {
            audioSource.volume = settingsManager.soundsVolume;
        }
    }

    public void TurnRight()
    {
        if (isPaused)
        {
            return;
        }
        if(health == 0)
        {
            return;
        }
        // Turning right lowers z, and the clamp keeps the result at or above -4.5.
        if(transform.position.z >= -4.5)
        {
            float z = Mathf.Clamp(transform.position.z - turnSpeed * Time.deltaTime, -4.5f, 100f);
            transform.position = new Vector3(transform.position.x, transform.position.y, z);

        }
    }

    public void TurnLeft()
    {
        if (isPaused)
        {
            return;
        }
        if (health == 0)
        {
            return;
        }
        // Mirrors TurnRight: turning left raises z, up to 4.5.
        if (transform.position.z <= 4.5)
        {
            float z = Mathf.Clamp(transform.position.z + turnSpeed * Time.deltaTime, -100f, 4.5f);
            transform.position = new Vector3(transform.position.x, transform.position.y, z);

        }
    }

    /// <summary>
    /// Health is floored at 0, which TurnLeft and TurnRight read as the car no longer steering.
    /// </summary>
    public void TakeDamage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            health = 0;
            UpdateHealth();
            Defeat();
        }
        UpdateHealth();
    }

    private void UpdateHealth()
    {
        // The fill is the fraction of upgraded initial health left, so 30 of 120 gives 0.25.
        healthImage.fillAmount = health / initialHealth;
        healthText.text = health.ToString();

    }

    private void Defeat()
    {
        defeatScreen.SetActive(true);
        carManager.SaveData();
        FindObjectOfType<MoneySystem>().SaveMoney();
        FindObjectOfType<PlayServicesManager>().SaveData();
        explosion.transform.position = transform.position;
        explosion.gameObject.SetActive(true);
        AudioSource.PlayClipAtPoint(explosionSound, transform.position, settingsManager.soundsVolume);

        Debug.Log("Car was destroyed");
        Destroy(gameObject);
    }

    public void Brake()
    {
        // Braking never takes speed below 13. With power 5, speed 16 becomes 13, and turn speed
        // drops by 2.5 but not below 5.
        if(initialSpeed <= 13f)
        {
            return;
        }
        initialSpeed = Mathf.Clamp(initialSpeed - brakingSystemPower, 13f, 100f);
        turnSpeed = Mathf.Clamp(turnSpeed - brakingSystemPower / 2, 5f, 100f);
    }

    public void OpenDoor()
    {

    }
}
