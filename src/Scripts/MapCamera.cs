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
    Vector3 currenPos;
    Vector3 prevPos;
    



	public void Awake()
	{
       
		cam = Camera.main;
       cam.transform.position = new Vector3(cam.transform.position.x, PlayerPrefs.GetFloat("Camera"), cam.transform.position.z);
        
        currenPos = cam.transform.position;
        curPosition = curPosition;
	}

	public void Update()
	{
			
		
        HandleTouchInput();
       
      
      
	}

	private void HandleTouchInput()
	{
		if (Input.touchCount == 1)
		{
			
			var touchDelta = Input.GetTouch(0);
		
			if (touchDelta.phase == TouchPhase.Began)
			{
				
               
				startTouch = Input.GetTouch(0);
				print(_prevPosition);
                prevPos = cam.transform.position;

			}

			if (touchDelta.phase == TouchPhase.Moved)
			{
				
				

                curPosition = touchDelta.position;
                currenPos = new Vector3(0, (startTouch.position - curPosition).y * speed, 0);
                cam.transform.position = currenPos + prevPos;

			}

            if (touchDelta.phase == TouchPhase.Ended)
			{
				
				
                currenPos = cam.transform.position;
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


	  private void HandleMouseInput()
		{
            if (Input.GetMouseButtonDown(0))
            {
                _prevPosition = Input.mousePosition;
                prevPos = cam.transform.position;

            }
            else if(Input.GetMouseButton(0))
            {

                Vector2 delta = Input.mousePosition;
                currenPos = new Vector3(0, (_prevPosition - delta).y * speed, 0);
                cam.transform.position = currenPos + prevPos;
            }
            else if (Input.GetMouseButtonUp(0))
            {
               

               currenPos = cam.transform.position;
            }
            else
            {
               
               cam.transform.position = currenPos;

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
