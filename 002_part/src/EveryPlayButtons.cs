/*
 * Handles taps on the recording UI: each button carries flags that pick its action, and Update
 * polls the MyButton release flag and runs every action whose flag is set. The parent button
 * toggles the panel and its own sprite, and hides itself at Start when recording is unsupported.
 * Record and stop buttons swap visibility so only one shows at a time.
 */
using UnityEngine;

public class EveryPlayButtons : MonoBehaviour {


    public bool isParent;
    public bool isRecord;
    public bool isStop;
    public bool isReplay;
    public bool isShare;
    public bool isProfile;

    public GameObject everyplayContent;
    public GameObject recordButton;
    public GameObject stopButton;
    public Sprite on;
    public Sprite off;

    MyButton button;

	// Use this for initialization
	void Start () {
        button = GetComponent<MyButton>();
        if (isParent)
        {
            gameObject.SetActive(Everyplay.IsRecordingSupported());
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (button.isUp)
        {
            // Clearing isUp first means one release runs the actions once.
            button.isUp = false;
            if (isParent)
            {
                everyplayContent.SetActive(!everyplayContent.activeSelf);
                switchSprite();
            }
            if (isRecord)
            {
                StartRecording();
                gameObject.SetActive(false);
                stopButton.SetActive(true);
            }
            if (isStop)
            {
                StopRecording();
                gameObject.SetActive(false);
                recordButton.SetActive(true);
            }
            if (isReplay)
            {
                ReplayVideo();
            }
            if (isShare)
            {
                ShareVideo();
            }
            if (isProfile)
            {
                OpenEveryplay();
            }
        }
	}



    void switchSprite()
    {
        // Called after the toggle, so an open panel shows the off sprite and a closed one the on
        // sprite.
        if (everyplayContent.activeSelf)
        {
            GetComponent<SpriteRenderer>().sprite = off;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = on;
        }
    }

    void StartRecording()
    {
        Everyplay.StartRecording();
    }

    void StopRecording()
    {
        Everyplay.StopRecording();
    }

    void OpenEveryplay()
    {
        Everyplay.Show();
    }

    void ReplayVideo()
    {
        Everyplay.PlayLastRecording();
    }

    void ShareVideo()
    {
        Everyplay.ShowSharingModal();
    }







}
