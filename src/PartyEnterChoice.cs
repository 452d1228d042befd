/*
 * Fills the choice buttons from a string array and restarts the choice animation, then routes the
 * two button clicks into state changes on the party enter manager according to its current state.
 */
using UnityEngine;

public class PartyEnterChoice : MonoBehaviour
{
    public PartyEnterManager partyEnterManager;

    public GameObject[] choiceObjs;
    public UILabel[] choiceLabels;
    public Animation choiceAni;

    public void SetValue(string[] values)
    {
        if (choiceAni.isPlaying == true)
        {
            choiceAni.Play(PlayMode.StopAll);
        }

        choiceAni.Play();

        // Only the label count bounds the loop, so extra values are dropped and choiceObjs needs
        // at least as many entries; two values with three labels show slots 0 and 1 and hide slot
        // 2.
        for (int i = 0; i < choiceLabels.Length; i++)
        {
            if (i < values.Length)
            {
                choiceLabels[i].text = values[i];

                if (choiceObjs[i].activeSelf == false)
                {
                    choiceObjs[i].SetActive(true);
                }
            }
            else if (choiceObjs[i].activeSelf == true)
            {
                choiceObjs[i].SetActive(false);
            }
        }
    }

    public void OnClickChoice1()
    {
        switch (partyEnterManager.PES)
        {
            case PartyEnterState.BLOCK:
                partyEnterManager.ChangeState(PartyEnterState.ADVICEGUARD);
                break;

		    case PartyEnterState.ADVICEGUARD:
			    partyEnterManager.ChangeState(PartyEnterState.POPUPITEM);
			    break;
            // Here the first option changes the chosen character's item data before moving to
            // TOYES; any state not listed ignores the click.
            case PartyEnterState.ADVICEME:
                {
                    Singleton<SaveData>.Instance.characterdata[partyEnterManager.who].ChangeItemData(2);
                    partyEnterManager.ChangeState(PartyEnterState.TOYES);
                    break;
                }
            case PartyEnterState.REFUSE:
                partyEnterManager.ChangeState(PartyEnterState.TONO);
                break;
        }
    }

    public void OnClickChoice2()
    {
        // BLOCK, ADVICEGUARD and ADVICEME all go to REFUSE on the second choice, while REFUSE
        // returns to BLOCK.
        switch (partyEnterManager.PES)
        {
            case PartyEnterState.BLOCK:
                partyEnterManager.ChangeState(PartyEnterState.REFUSE);
                break;
            case PartyEnterState.ADVICEGUARD:
                partyEnterManager.ChangeState(PartyEnterState.REFUSE);
                break;
            case PartyEnterState.ADVICEME:
                partyEnterManager.ChangeState(PartyEnterState.REFUSE);
                break;
            case PartyEnterState.REFUSE:
                partyEnterManager.ChangeState(PartyEnterState.BLOCK);
                break;
        }
    }
}
