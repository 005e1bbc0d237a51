/*
 * Moves the player car by writing its transform each frame from two named input axes. Steering
 * input beyond the deadzone is mapped linearly from [-1, 1] to ±steeringAngle degrees and turns
 * the steering-axis object. Speed builds up from acceleration input, is capped at ±maxSpeed and
 * decays by one unit per frame toward zero.
 */
using UnityEngine;


namespace ElbeBex

{
    [RequireComponent(typeof(Rigidbody))]
    public class PlayerCarController : MonoBehaviour {

        public Transform playerCarTansform;
        public Transform steeringAxisTransform;
        public string steeringAxis;
        public float steeringDeadzone;
        public float steeringAngle;
        public string accelAxis;
        public float accelDeadzone;
        public float forwardForceFactor;
        public float maxSpeed;

        private float currentSpeed;
        private Vector3 steeringDirection = Vector3.forward;
        private float currentAngle;

        // Use this for initialization
        void Start () {
            CommonTools.ListConnectedControllers();
            playerCarTansform = GetComponent<Transform>();
        }
	
	    // Update is called once per frame
	    void Update () {
            if (Input.GetAxis(steeringAxis) > steeringDeadzone || Input.GetAxis(steeringAxis) < -steeringDeadzone)
            {
                steeringDirection = (Quaternion.Euler(0, CommonTools.MapValue(Input.GetAxis(steeringAxis), -1, 1, -steeringAngle, steeringAngle), 0) * transform.forward);
                currentAngle = CommonTools.MapValue(Input.GetAxis(steeringAxis), -1, 1, -steeringAngle, steeringAngle);
            }
            else
            {
                steeringDirection = transform.forward;
                currentAngle = 0;
            }

            steeringAxisTransform.forward = steeringDirection;
            Debug.DrawRay(steeringAxisTransform.position, steeringDirection, Color.blue);

                        
            // The turning centre lies to the car's side by tan(angle) times the steering axis's
            // local z. For example, 30° with z = 2 gives about 1.15 units, and a negative angle
            // puts the centre on the left.
            Vector3 turningCenter = transform.position + transform.right * (Mathf.Tan(currentAngle * Mathf.Deg2Rad) * steeringAxisTransform.localPosition.z);
            

            if (Input.GetAxis(accelAxis) > accelDeadzone || Input.GetAxis(accelAxis) < -accelDeadzone)
            {
                currentSpeed += Input.GetAxis(accelAxis) * forwardForceFactor;

                // The car turns only while acceleration input is outside its deadzone, at
                // currentAngle degrees per second.
                transform.RotateAround(turningCenter, Vector3.up, currentAngle * Time.deltaTime);
            }


            Debug.DrawRay(turningCenter, transform.position - turningCenter, Color.magenta, Time.deltaTime * 2);

            // The car moves one hundredth of the speed per frame along the steering direction. The
            // clamp below runs after this move, so it limits the speed only from the next frame
            // on.
            transform.position += steeringDirection * (currentSpeed / 100);


            if (currentSpeed > maxSpeed)
            {
                currentSpeed = maxSpeed;
            }

            if (currentSpeed < -maxSpeed)
            {
                currentSpeed = -maxSpeed;
            }

            // The two decay steps run in sequence: 0.5 drops to −0.5, then the second step lifts
            // it to 0, so small speeds settle at exactly zero.
            if (currentSpeed > 0)
            {
                currentSpeed--;
            }

            if (currentSpeed < 0)
            {
                currentSpeed = Mathf.Min(currentSpeed + 1, 0);
            }
        }
    }
}
