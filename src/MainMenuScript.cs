/*
 * Shows at most one of four menu sub-pages, chosen through ChangePage, with all four hidden at
 * Start. The Option page also writes the saved volume into the Vol_Text label. The Confirmation
 * page records the Instruction that led to it, so a later caller can read it back with
 * GetPrevInstruction.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public enum PageDisplay
	{
		NONE = 0,
		Option,
		Credit,
		HowToPlay,
		Confirmation,
	};

	public enum Instruction
	{
		INST_NONE = 0,
		QuitToWindow,
	};

	public GameObject OptionPage;
	public GameObject CreditPage;
	public GameObject HowToPlayPage;
	public GameObject ConfirmationPage;

	Instruction prevInstruction = Instruction.INST_NONE;
	PageDisplay CurrentPage = PageDisplay.NONE;

	// Use this for initialization
	void Start () {
		OptionPage.SetActive(false);
		CreditPage.SetActive(false);
		HowToPlayPage.SetActive(false);
		ConfirmationPage.SetActive(false);
	}

	public Instruction GetPrevInstruction(){
		return prevInstruction;
	}

	public bool isMainMenu(){
		// True only when none of the four pages is active, which is also the state NONE gives.
		return !(OptionPage.activeSelf || CreditPage.activeSelf || HowToPlayPage.activeSelf || ConfirmationPage.activeSelf);
	}


	//change between pages here
	public void ChangePage(PageDisplay type) 
	{
		ChangePage (type, Instruction.INST_NONE);
	}

	//change between pages here
	public void ChangePage(PageDisplay type, Instruction inst) 
	{
		CurrentPage = type;

		OptionPage.SetActive(false);
		CreditPage.SetActive(false);
		HowToPlayPage.SetActive(false);
		ConfirmationPage.SetActive(false);

		if (CurrentPage == PageDisplay.Option)
		{
			OptionPage.SetActive(true);
			SaveManagerScript SMS = GameObject.Find ("SaveManager").GetComponent<SaveManagerScript> ();
			// A saved volume of 0.5 shows as "50", and the "00" format pads 0.05 to "05".
			GameObject.Find ("Vol_Text").GetComponent<GUIText> ().text = (SMS.volume * 100.0f).ToString ("00");
		}
		else if (CurrentPage == PageDisplay.Credit)
		{
			CreditPage.SetActive(true);
		}
		else if (CurrentPage == PageDisplay.HowToPlay)
		{
			HowToPlayPage.SetActive(true);
		}
		else if (CurrentPage == PageDisplay.Confirmation)
		{
			ConfirmationPage.SetActive(true);
			// prevInstruction is written only here, so the other pages keep the last recorded
			// instruction.
			prevInstruction = inst;
		}
	}
}
