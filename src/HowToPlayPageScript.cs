/*
 * Pages through the Pages sprites on this object's SpriteRenderer. Each step hides NextBtn on the
 * last page and PrevBtn on the first.
 */
using UnityEngine;

public class HowToPlayPageScript : MonoBehaviour {

	private int currentPage = 0;

	public GameObject NextBtn;
	public GameObject PrevBtn;
	public Sprite[] Pages;

	// Use this for initialization
	void Start () {
		PrevBtn.SetActive(false);
	}

	/// <summary>
	/// The index is not range-checked here, so these calls depend on SetButton having hidden the
	/// button at each end.
	/// </summary>
	public void NextPage() {
		currentPage++;
		GetComponent<SpriteRenderer>().sprite = Pages[currentPage];
		SetButton();
	}

	public void PrevPage() {
		currentPage--;
		GetComponent<SpriteRenderer>().sprite = Pages[currentPage];
		SetButton();
	}

	void SetButton() {
		if(currentPage == Pages.Length-1) {
			NextBtn.SetActive(false);
		} else {
			NextBtn.SetActive(true);
		}
		if(currentPage == 0) {
			PrevBtn.SetActive(false);
		} else {
			PrevBtn.SetActive(true);
		}
	}

}
