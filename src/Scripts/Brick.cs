/*
 * A brick hit by anything adds 10 to the score, lowers the count of bricks left, plays a sound
 * when it can and destroys itself.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
	void OnCollisionEnter2D(Collision2D other)
	{
		GameManager.Instance.Score += 10;
		GameManager.Instance.bricksNumber--;
		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.BrickSound();
		}
		Destroy(gameObject);
	}
}
