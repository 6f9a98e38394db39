/*
 * Builds an on-screen keyboard and sends its key presses into the player name boxes. Start clones
 * the letter button template once for each character and lays the keys out in rows of seven.
 * addLetter appends a character to the box whose index SelectTextBox last set. OnSelectionChange
 * turns the position of the chosen popup entry into how many of the four name boxes are shown.
 */
using UnityEngine;

public class KeyboardGUI : MonoBehaviour
{
    private string[] Letters;
    public UIButton LetterABase;

    public GameObject[] inputTexts;
    public UIPopupList uiPopupList;
    public int currentTextBoxIndex = 0;

    // Use this for initialization
    void Start()
    {
        // The grid is 7 keys wide.
        float decalX = -64.0f;
        float decalY = 0;
        int nbColonnes = 0;
        // The 36 characters make five full rows of seven plus one key on a sixth row (36 = 5 × 7 +
        // 1).
        Letters = new string[] {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z","0","1","2","3","4","5","6","7","8","9"};
        for (int i = 0; i < Letters.Length; i++)
        {
            GameObject g = NGUITools.AddChild(gameObject, LetterABase.gameObject);
            // Keys step 64 units right from x = -64, so the columns sit at -64, 0, 64 and so on up
            // to 320; each new row sits 64 units lower.
            g.transform.localPosition = new Vector3(decalX, decalY,0);
            g.transform.FindChild("LabelLetter").GetComponent<UILabel>().text = Letters[i];
            // Each key is named after its character, for example "ButtonA".
            g.name = "Button" + Letters[i];
            decalX += 64;
            nbColonnes++;
            // After the seventh key, x resets and y drops, so the eighth character "H" lands at
            // (-64, -64).
            if (nbColonnes == 7)
            {
                decalX = -64.0f;
                decalY -= 64.0f;
                nbColonnes = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void addLetter(string letter)
    {
        Debug.Log("Added Letter : " + letter);
        // currentTextBoxIndex starts at 0, so keys type into the first box until another box is
        // selected.
        inputTexts[currentTextBoxIndex].GetComponent<UIInput>().text += letter;
    }

    void OnSelectionChange(string item)
    {
        int iIndex = -1;

        // Finds the item's position by exact string match, and the first match wins.
        for (int i = 0; i < uiPopupList.items.Count; i++)
        {
            if (item == uiPopupList.items[i])
            {
                iIndex = i;
                break;
            }
        }

        // An item not found in the list throws an exception.
        if (iIndex == -1)
            throw new UnityException("Player Idx Not FOUND !");

        Debug.Log("OnSelectionChange : " + item);
        
        // Index n shows boxes 0 through n and hides the rest; for example, the third item (index
        // 2) shows three boxes.
        switch (iIndex)
        {
            case 0:
                {
                    inputTexts[0].SetActiveRecursively(true);
                    inputTexts[1].SetActiveRecursively(false);
                    inputTexts[2].SetActiveRecursively(false);
                    inputTexts[3].SetActiveRecursively(false);
                } break;
            case 1:
                {
                    inputTexts[0].SetActiveRecursively(true);
                    inputTexts[1].SetActiveRecursively(true);
                    inputTexts[2].SetActiveRecursively(false);
                    inputTexts[3].SetActiveRecursively(false);
                } break;
            case 2:
                {
                    inputTexts[0].SetActiveRecursively(true);
                    inputTexts[1].SetActiveRecursively(true);
                    inputTexts[2].SetActiveRecursively(true);
                    inputTexts[3].SetActiveRecursively(false);
                } break;
            case 3:
                {
                    inputTexts[0].SetActiveRecursively(true);
                    inputTexts[1].SetActiveRecursively(true);
                    inputTexts[2].SetActiveRecursively(true);
                    inputTexts[3].SetActiveRecursively(true);
                } break;
        }
    }

    /// <summary>
    /// Sets which box addLetter writes to.
    /// </summary>
    public void SelectTextBox(int index)
    {
        currentTextBoxIndex = index;
    }
}
