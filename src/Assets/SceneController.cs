/*
 * Runs the tap game. A spiral stack of left or right pieces is built under this object, and each
 * arrow key or touch must match the side recorded for the next unpressed piece. A correct input
 * colours that piece, appends a new one at the bottom and has SimpleRotation raise the stack one
 * slot. A wrong input, or a pause longer than tappingGap, ends the game. pressTime indexes both
 * DNAGroups and DNA_target, so the two lists must grow together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{

    /// <summary>
    /// Stays false until the first correct press, so the idle timer does not run before the player
    /// starts.
    /// </summary>
    public static bool isStartGame = false;
    public GameObject DNA_Left,DNA_Right,orgCam;
    public Material[] ColorMaterial; 
    float Y_Translate_Offset = -0.1f;
    float Y_Rotate_Offset = 10;
    /// <summary>
    /// DNA_Number counts the pieces created and sets each new piece's height and twist. pressTime
    /// counts correct presses and is the index of the next piece to match.
    /// </summary>
    int DNA_Number,randomNumber,randomNumber2;
    int targetPress,pressTime ;
    List<GameObject> DNAGroups = new List<GameObject>();
    List<GameObject> DNARandom = new List<GameObject>();
    List<int> DNA_target = new List<int>();
    System.Random _rnd = new System.Random();
    private float startTime;
    SimpleRotation m_rotationScript;
    /// <summary>
    /// Saturation written into each coloured piece's materials; it rises with every correct press.
    /// </summary>
    private float _SaturationAdd = 0;
    public static bool isGameOver;
    float tappingTimer = 0;
    /// <summary>
    /// Seconds allowed between presses before the game ends, and the idle time after which the
    /// unpressed pieces start shaking.
    /// </summary>
    float tappingGap = 1.0f ,shakeTime = 0.5f;

    // Use this for initialization
    void Start () {
        DNARandom.Add(DNA_Left);
        DNARandom.Add(DNA_Right);
        // Builds 25 pieces up front, and each correct press adds one more, so 25 unpressed pieces
        // remain ahead of the player.
        for (int i = 0; i < 25; i++)
            {
            CreateRandomDNA();
        }

        m_rotationScript = GetComponent<SimpleRotation>();
    }
	
	// Update is called once per frame
	void Update () {
        if (isGameOver == false)
        {
            if (isStartGame)
            { 
            // PressButton resets this to zero, so it measures the time since the last correct
            // press.
            tappingTimer += Time.deltaTime;
                if (tappingTimer > tappingGap)
                {
                    GameOver();
                    StartCoroutine(DimDNA());
                }
                if (tappingTimer > shakeTime)
                {
                    for(int i = pressTime; i < DNAGroups.Count; i++)
                    {
                        iTween.ShakePosition(DNAGroups[i], new Vector3(0.007f, 0, 0.007f), 0.1f);
                    }
                }
            }
            //keyboard
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                // A left input is correct only when the next piece was built from DNA_Left (index
                // 0).
                if (DNA_target[pressTime] == 0)
                    PressButton();
                else
                { 
                    GameOver();
                StartCoroutine(DimDNA());
                }
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                
                if (DNA_target[pressTime] == 1)
                    PressButton();
                else
                {
                    GameOver();
                    StartCoroutine(DimDNA());
                }
            }

            //touch
            if (Input.touchCount > 0)
            {
                // Only a touch that has just begun counts. A tap at exactly the screen's middle
                // matches neither half and is ignored.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    //if left touch
                    if (Input.touches[0].position.x < Screen.width / 2)
                    {
                        if (DNA_target[pressTime] == 0)
                            PressButton();
                        else
                        {
                            GameOver();
                            StartCoroutine(DimDNA());
                        }
                    }
                }
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    //if right touch
                    if (Input.touches[0].position.x > Screen.width / 2)
                    {
                        if (DNA_target[pressTime] == 1)
                            PressButton();
                        else
                        {
                            GameOver();
                            StartCoroutine(DimDNA());
                        }
                    }
                }
            }
            }
        else if (orgCam.activeSelf)
        {
            // This branch is reached once SimpleRotation has sunk the stack and switched to
            // orgCam; a new touch then reloads scene 1.
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    SoundController.GetInstance().PlayAudio(1);
                    SceneManager.LoadScene(1);
                    // These flags are static and survive the reload, so they are cleared here for
                    // the next round.
                    isStartGame = false;
                    isGameOver = false;
                }
                
            }
        }
    }

    void CreateRandomDNA()
    {
        // 0 picks DNA_Left and 1 picks DNA_Right; the same value is stored as the side the player
        // must press.
        randomNumber = _rnd.Next(0, 2);
        Vector3 position = gameObject.transform.position;
        // Each piece sits 0.1 lower and turns 10 degrees further than the one before, so piece 30
        // sits 3.0 below this object and is turned 300 degrees.
        position.y += DNA_Number * Y_Translate_Offset;

        Quaternion rotation = gameObject.transform.rotation;
        rotation *= Quaternion.Euler(Vector3.up * Y_Rotate_Offset * DNA_Number);

        // Later pieces may be flipped half a turn: 10% after 25 presses, 20% after 75, 30% after
        // 125 and 40% after 175. The expected side stored in DNA_target is not changed by the
        // flip.
        if (pressTime>175)
        {
            randomNumber2 = _rnd.Next(0, 100);
            if (randomNumber2 < 40)
            {
                rotation *= Quaternion.Euler(Vector3.up * 180);
            }
        }
        else if (pressTime > 125)
        {
            randomNumber2 = _rnd.Next(0, 100);
            if (randomNumber2 < 30)
            {
                rotation *= Quaternion.Euler(Vector3.up * 180);
            }
        }
        else if (pressTime > 75)
        {
            randomNumber2 = _rnd.Next(0, 100);
            if (randomNumber2 < 20)
            {
                rotation *= Quaternion.Euler(Vector3.up * 180);
            }
        }
        else if (pressTime > 25)
        {
            randomNumber2 = _rnd.Next(0, 100);
            if (randomNumber2 < 10)
            {
                rotation *= Quaternion.Euler(Vector3.up * 180);
            }
        }

        DNAGroups.Add(Instantiate(DNARandom[randomNumber], position, rotation));
        // Parenting makes the whole stack move and spin with this object. At this point DNA_Number
        // equals the index of the newly added item.
        DNAGroups[DNA_Number].transform.parent = gameObject.transform;
        DNA_Number += 1;
        DNA_target.Add(randomNumber);
      }


   void PressButton()
    {
        isStartGame = true;
        SoundController.GetInstance().PlayAudio(1);
        tappingTimer = 0;
        //1. close the lines background
        DNAGroups[pressTime].transform.GetChild(0).gameObject.SetActive(false);
        //2. change the DNA colors
        int color1 = _rnd.Next(0, 4);
        int color2 = _rnd.Next(0, 4);
        // Picks two different colour indices from 0 to 3. On a clash, color2 is bumped and
        // wrapped, so 3 and 3 become 3 and 0.
        if (color1 == color2)
        {
            color2++;
            if (color2 > 3)
                color2 = 0;
        }

        // The renderers under children 0 and 1 of child 1 get color1, and those under children 2
        // and 3 get color2. Each gets fresh material copies that carry the current saturation.
        Material[] materials = DNAGroups[pressTime].transform.GetChild(1).gameObject.transform.GetChild(0).GetComponent<Renderer>().materials;
        materials[0] = new Material(ColorMaterial[color1]);
        materials[1] =  new Material(ColorMaterial[color1]);

        materials[0].SetFloat("_SaturationAdd", _SaturationAdd);
        materials[1].SetFloat("_SaturationAdd", _SaturationAdd);

        DNAGroups[pressTime].transform.GetChild(1).gameObject.transform.GetChild(0).GetComponent<Renderer>().materials = materials;
        DNAGroups[pressTime].transform.GetChild(1).gameObject.transform.GetChild(1).GetComponent<Renderer>().materials = materials;

        materials[0] = new Material(ColorMaterial[color2]);
        materials[1] = new Material(ColorMaterial[color2]);

        materials[0].SetFloat("_SaturationAdd", _SaturationAdd);
        materials[1].SetFloat("_SaturationAdd", _SaturationAdd);

        DNAGroups[pressTime].transform.GetChild(1).gameObject.transform.GetChild(2).GetComponent<Renderer>().materials = materials;
        DNAGroups[pressTime].transform.GetChild(1).gameObject.transform.GetChild(3).GetComponent<Renderer>().materials = materials;
        
        DNAGroups[pressTime].transform.GetChild(1).gameObject.SetActive(true);
        pressTime++;
        // Saturation grows by 0.05 per press; once it passes 1, the next press sets it back to 1.
        if (_SaturationAdd <= 1)
        {
            _SaturationAdd += 0.05f;
        }
        else if (_SaturationAdd > 1)
        {
            _SaturationAdd = 1;
        }
        CreateRandomDNA();
        // Raises the stack's target by one slot (0.1), so the next piece to press rises to where
        // the pressed one was.
        m_rotationScript.moveDNA(new Vector3(0, Y_Translate_Offset*-1, 0),0.5f);
        UICount.GetIntance().updateCount();

    }

    void GameOver()
    {
        isGameOver = true;
     
        SoundController.GetInstance().PlayAudio(2);

        // Unpressed pieces get a Rigidbody and a random impulse so they scatter, and each is
        // destroyed after two seconds; pressed pieces stay in place.
        for (int i = pressTime; i < DNAGroups.Count; i++)
        {
            DNAGroups[i].AddComponent<Rigidbody>().AddExplosionForce(5, DNAGroups[i].transform.position + new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-1.5f, 1.5f)), UnityEngine.Random.Range(-1.5f, 1.5f),0f,ForceMode.Impulse);
            Destroy(DNAGroups[i], 2);
        }
    }

    IEnumerator DimDNA()
    {
            // Walks from the next unpressed piece back to the first, one piece every 0.01 seconds,
            // writing the current saturation into all four coloured renderers.
            for(int i = pressTime; i >= 0; i--)
            {
                yield return new WaitForSeconds(0.01f);
            Material[] mats = DNAGroups[i].transform.GetChild(1).gameObject.transform.GetChild(0).GetComponent<Renderer>().materials;
            mats[0].SetFloat("_SaturationAdd", _SaturationAdd);
            mats[1].SetFloat("_SaturationAdd", _SaturationAdd);
            mats = DNAGroups[i].transform.GetChild(1).gameObject.transform.GetChild(1).GetComponent<Renderer>().materials;
            mats[0].SetFloat("_SaturationAdd", _SaturationAdd);
            mats[1].SetFloat("_SaturationAdd", _SaturationAdd);
            mats = DNAGroups[i].transform.GetChild(1).gameObject.transform.GetChild(2).GetComponent<Renderer>().materials;
            mats[0].SetFloat("_SaturationAdd", _SaturationAdd);
            mats[1].SetFloat("_SaturationAdd", _SaturationAdd);
            mats = DNAGroups[i].transform.GetChild(1).gameObject.transform.GetChild(3).GetComponent<Renderer>().materials;
            mats[0].SetFloat("_SaturationAdd", _SaturationAdd);
            mats[1].SetFloat("_SaturationAdd", _SaturationAdd);
        }

    }
}
