/*
 * Loads two saved volume levels from PlayerPrefs onto two sliders, applies them to the AudioSource
 * on the scene's AudioManager and MusicManager, and saves each slider change back to PlayerPrefs;
 * closing saves user data and returns to the game menu.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameSetting : MonoBehaviour
{

    /// <summary>
    /// Needs at least two elements: slider[0] stores "countSound" and drives the MusicManager's
    /// volume, while slider[1] stores "countMusic" and drives the AudioManager's.
    /// </summary>
    public   Slider[] slider;
    

    public  float countSound;
    public float countMusic;

   private AudioManager audioManager;
   MusicManager musicManager;

    void Awake()
    {
       
    }

    // Start is called before the first frame update
    void Start()
    {
        
        // Both objects must exist in the scene, or the volume assignments below throw.
        audioManager = FindObjectOfType<AudioManager>();
        musicManager = FindObjectOfType<MusicManager>();

        // A default of 1 gives full volume until a value is saved.
        countMusic = PlayerPrefs.GetFloat("countMusic", 1);
        countSound = PlayerPrefs.GetFloat("countSound", 1);

        slider[0].value = countSound;
        slider[1].value = countMusic;

        audioManager.GetComponent<AudioSource>().volume = slider[1].value;
        musicManager.GetComponent<AudioSource>().volume = slider[0].value;

    }




    // Update is called once per frame
    void Update()
    {

    }
  

    public   void SoundChange()
    {

        musicManager.GetComponent<AudioSource>().volume = slider[0].value;
        countSound = slider[0].value;
        PlayerPrefs.SetFloat("countSound",countSound);
        
    }
    public void MusicChange() {

        audioManager.GetComponent<AudioSource>().volume = slider[1].value;
        countMusic = slider[1].value;
        PlayerPrefs.SetFloat("countMusic", countMusic);


    }

  

    /// <summary>
    /// 接收按钮消息
    /// </summary>
    void ButtonMessage(GameObject obj)
    {
        // Only an object named "Close" triggers an action; other names are ignored.
        switch (obj.name)
        {
            case "Close":
                Close();
                break;
        }
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    void Close()
    {


        GameData.Instance.WriteUserData();

       
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
     
    }

}
