/*
 * Spins the stack and eases it up toward a target height that SceneController raises one slot per
 * correct press. Start records the placed position as the target and drops the object to y = -2,
 * so it rises into place. Once isGameOver is set, the stack sinks while spinning backward until it
 * is below y = -3, then swaps cameras and shows the restart text.
 */
using UnityEngine;

/// <summary>
/// Rotates an object around its axis.
/// </summary>
public class SimpleRotation : MonoBehaviour
{

    /// <summary>
    /// Speed of the rotation.
    /// </summary>
    public float rotationSpeed;
    public float moveSpeed;
    Vector3 targetPosition;
    /// <summary>
    /// Distance to the target, added to moveSpeed so the stack moves faster when it is far away.
    /// </summary>
    float targetPositionLength;
    float acceleration;

    private float startTime;
    float rotationSpeedAdd;
    public GameObject mainCam, orgCam, RestartText;

    void Start()
    {
        targetPosition = transform.position;
        transform.position = new Vector3(0, -2, 0);
    }

    void Update()
    {
        if (SceneController.isGameOver == false)
        {
            if (transform.transform.position.y < targetPosition.y)
            {
                targetPositionLength = Vector3.Magnitude(targetPosition - transform.position);
               
                if(targetPositionLength < 0.1f)
                {
                    // Mathf.Lerp clamps its third argument to 1, so this yields 0 and the extra
                    // speed drops out within 0.1 of the target.
                    acceleration = Mathf.Lerp(targetPositionLength, 0, 2);
                }
                else
                {
                    acceleration = targetPositionLength;
                }

                // Extra spin while catching up: at 0.1 away it adds 25 degrees per second.
                rotationSpeedAdd = targetPositionLength * 250;
                transform.Translate(Vector3.up * (moveSpeed+ acceleration) * Time.deltaTime);

            }

            transform.Rotate(new Vector3(0, (rotationSpeed + rotationSpeedAdd) * Time.deltaTime, 0));

        }
        else
        {
            if (transform.position.y > -3)
            {
                targetPositionLength = Vector3.Magnitude(targetPosition - transform.position);

                if (targetPositionLength < 0.1f)
                {
                    acceleration = Mathf.Lerp(targetPositionLength, 0, 2);
                }
                else
                {
                    acceleration = targetPositionLength;
                }
                transform.Translate(Vector3.down * (moveSpeed + acceleration) * Time.deltaTime);
            }
            else if (mainCam.activeSelf)
            {
                // The mainCam.activeSelf check makes this switch happen only once.
                mainCam.SetActive(false);
                orgCam.SetActive(true);
                RestartText.SetActive(true);
                UICount.GetIntance().SetPosition();
            }
            transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime * -1 * 6, 0));
        }
    }

    public void moveDNA(Vector3 vector,float speedIncrease)
    {
        // Only the target moves here; Update then carries the object up to it.
        targetPosition += vector;
    }

}
