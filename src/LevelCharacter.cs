/*
 * On Start, shows only the child of characterListMain at the saved characterSelected index and
 * puts the texture at that same index onto the shared material mat.
 */
using UnityEngine;

public class LevelCharacter : MonoBehaviour
{
    [SerializeField]
    GameObject characterListMain;
    GameObject[] characterList;
    int index;
    public Material mat;
    public Texture[] textures;

    void Start()
    {
        index = TELROLIX.Data.SaveManager.Instance.state.characterSelected;

        //Disable All Characters
        characterList = new GameObject[characterListMain.transform.childCount];
        for (int i = 0; i < characterListMain.transform.childCount; i++)
        {
            characterList[i] = characterListMain.transform.GetChild(i).gameObject;
        }
        foreach (GameObject obj in characterList)
        {
            obj.SetActive(false);
        }

        //Enable Selected Character
        if (characterList[index])
            characterList[index].SetActive(true);

        //Set Character Texture
        mat.mainTexture = textures[index];
    }
}
