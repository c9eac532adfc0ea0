/*
 * Scrolls the main camera up and down by drag, starting from the height saved under the
 * PlayerPrefs key "Camera". A drag moves the camera away from where it stood when the press began.
 * The offset is the vertical pointer travel times speed, and the result is clamped to the startMap
 * to endMap range.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapCamera : MonoBehaviour
{

	public float speed = 0.1f;
	public float startMap;
	public float endMap;
	private Touch startTouch;
	private Touch curTouch;
	private Vector2 _prevPosition;
	private Vector2 curPosition;
	public Camera Camera;


    private Camera cam;
    bool touched ;
    Vector3 currentPos;
    Vector3 prevPos;
    



	public void Awake()
	{
       
		cam = Camera.main;
       // Keeps x and z and takes y from "Camera". GetFloat returns 0 for a key that was never set,
       // so a first run starts at height 0.
       cam.transform.position = new Vector3(cam.transform.position.x, PlayerPrefs.GetFloat("Camera"), cam.transform.position.z);
        
        currentPos = cam.transform.position;
	}

	public void Update()
	{
			
		
        HandleTouchInput();
       
      
      
	}

	private void HandleTouchInput()
	{
		if (Input.touchCount == 1)
		{
			
			var touch = Input.GetTouch(0);
		
			if (touch.phase == TouchPhase.Began)
			{
				
               
				startTouch = Input.GetTouch(0);
				print(_prevPosition);
                // Anchor for the drag. Moved adds its offset to this saved position rather than to
                // the current one, so offsets never pile up across frames.
                prevPos = cam.transform.position;

			}

			if (touch.phase == TouchPhase.Moved)
			{
				
				

                curPosition = touch.position;
                // Dragging the finger down moves the camera up. For example, a start y of 500, a
                // current y of 400 and a speed of 0.1 give a y offset of +10; the offset's x and z
                // are zero.
                currentPos = new Vector3(0, (startTouch.position - curPosition).y * speed, 0);
                cam.transform.position = currentPos + prevPos;

			}

            if (touch.phase == TouchPhase.Ended)
			{
				
				
                currentPos = cam.transform.position;
			}
         

            // The clamp also resets x and z to 0. For example, a y of -3 with startMap 0 becomes
            // (0, 0, 0).
            if (cam.transform.position.y < startMap)
			{
				cam.transform.position = new Vector3(0, startMap, 0);
			}

			if (cam.transform.position.y > endMap)
			{
				cam.transform.position = new Vector3(0, endMap, 0);
			}

		}

	}


	  private void HandleMouseInput()
		{
            if (Input.GetMouseButtonDown(0))
            {
                _prevPosition = Input.mousePosition;
                prevPos = cam.transform.position;

            }
            else if(Input.GetMouseButton(0))
            {

                Vector2 position = Input.mousePosition;
                // Same offset rule as touch, measured from the press point saved in _prevPosition.
                currentPos = new Vector3(0, (_prevPosition - position).y * speed, 0);
                cam.transform.position = currentPos + prevPos;
            }
            else if (Input.GetMouseButtonUp(0))
            {
               

               currentPos = cam.transform.position;
            }
            else
            {
               
               // With no button activity the camera is put back at currentPos every frame.
               cam.transform.position = currentPos;

            }
            if (cam.transform.position.y < startMap)
			{
				cam.transform.position = new Vector3(0, startMap, 0);
			}

			if (cam.transform.position.y > endMap)
			{
				cam.transform.position = new Vector3(0, endMap, 0);
			}
	}
}
