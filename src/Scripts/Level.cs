/*
 * Shows one map button from its level's pref. A pref of 0 locks the button with the lock sprite
 * and makes it unclickable. Otherwise the button gets the open sprite and star images, one per
 * star earned, so a pref of 3 shows the first two stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	[SerializeField]
	private Text _number;

	[SerializeField]
	private Image _star1;

	[SerializeField]
	private Image _star2;

	[SerializeField]
	private Image _star3;

	public int LevelNumber;

	public void SetLevel(int level)
	{
		LevelNumber = level;
		_number.text = level.ToString();
		int stars = PlayerPrefs.GetInt(level.ToString());
		if (stars == 0)
		{
			GetComponent<Image>().sprite = Map_Manager.Instance.GetLockSprite();
			GetComponent<Button>().interactable = false;
			return;
		}
		GetComponent<Image>().sprite = Map_Manager.Instance.levelUnlock;
		_star1.sprite = _star2.sprite = _star3.sprite = Map_Manager.Instance.star;
		_star1.gameObject.SetActive(stars > 1);
		_star2.gameObject.SetActive(stars > 2);
		_star3.gameObject.SetActive(stars > 3);
	}
}
