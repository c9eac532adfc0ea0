/*
 * Moves the paddle sideways from mouse, keyboard and touch while GameManager is in the Playing or
 * Start state. It then clamps the paddle between two block transforms every frame. The three
 * sources run in turn each frame: mouse and touch set x outright, and keyboard adds to it.
 * Collision and trigger entries are passed to GameManager.PaddleCollider.
 */
using UnityEngine;


public class PaddleScript : MonoBehaviour
{
    [SerializeField]
    private Transform _leftBlockTransform;

    [SerializeField]
    private Transform _rightBLockTransform;
    private float _scaleX;
    private Vector3 _startPos;
    private Vector2 _leftFingerPos;
    private Vector2 _leftFingerLastPos;
    private Vector2 _leftFingerMovedBy;
    private double _slideMagnitudeX;
    private double _slideMagnitudeY;
    private Vector3 _pos;
    public float Speed = 15;
    


    void Start()
    {
        _scaleX = transform.localScale.x;
        _startPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.CurrentGameState == GameManager.GameState.Playing || GameManager.Instance.CurrentGameState == GameManager.GameState.Start)
        {
            
            MouseInput();
            KeyboardInput();
            TouchInput();

        }

        // Keeps the paddle at least its local x scale inside each block and resets y to the start
        // height, in every game state. For example, a left block at -5 and a scale of 1 keep x at
        // -4 or more.
        float paddlePos = Mathf.Clamp(transform.position.x, _leftBlockTransform.position.x + _scaleX, _rightBLockTransform.position.x - _scaleX);
        transform.position = new Vector3(paddlePos, _startPos.y, transform.position.z);

    }


    void MouseInput()
    {

        // Converts screen x to world x at a depth of 10 from the camera. Setting y to 0 is undone
        // by Update, which restores _startPos.y.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 10f));
        transform.position = new Vector3(pos.x, 0, 0);
    }

    private void TouchInput()
    {
        if (Input.touchCount > 0)
        {
            Touch locTouch = Input.GetTouch(0);
            if (locTouch.phase == TouchPhase.Stationary || locTouch.phase == TouchPhase.Moved)
            {
                Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(locTouch.position.x, 0, 10f));
                transform.position = new Vector3(pos.x, 0, 0);
            }
        }
    }

    void KeyboardInput()
    {

        float h = Input.GetAxis("Horizontal");

        if (h != 0)
        {
            h = Input.GetAxis("Horizontal");
            // Input above 0.4 or below -0.3 becomes ±0.5, and values in between are used as they
            // are. For example, h = 1 with Speed 15 moves 7.5 units per second.
            if (h > 0.4)
            {
                h = 0.5f;
            }
            else if (h < -0.3)
            {
                h = -0.5f;
            }
            transform.Translate(new Vector2(h * Speed * Time.deltaTime, 0));
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        GameManager.Instance.PaddleCollider(other.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        GameManager.Instance.PaddleCollider(other.gameObject);
    }
}
