/// <summary>
/// Runs a timed loop in which an NPC periodically speaks one of five preset lines. Update drives
/// the step counter SpeakingSteps: after an idle countdown it picks a random line and waits out an
/// optional delay. It then shows the mug and bubble and types the line out while Speech2 plays
/// random voice clips and bobs the mug. After holding the finished text, it hides everything and
/// restarts the idle countdown. OnGUI draws the shared TypedString each frame, and InsultStop cuts
/// the loop short and deactivates the object.
/// </summary>
[System.Serializable]
public class KingMelonInsults : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Step counter read by Update and OnGUI: 0 idle, 1 first delay, 2 typing and holding, 3 hide,
    /// 4 second delay, 5 back to idle.
    /// </summary>
    public int SpeakingSteps;

    public int Status;

    public UnityEngine.GUITexture NPCMug;

    public UnityEngine.GUITexture LowerTextBubble;

    public UnityEngine.GUIStyle TextStyle;

    public int sWidth;

    public int sHeight;

    public string TypedString;

    public string FinalString;

    public float TypeWait;

    /// <summary>
    /// Index of the next FinalString character to append; it is set to 0 on entering step 2, so it
    /// keeps pace with TypedString's length.
    /// </summary>
    public int i;

    public int MugJump;

    public float MugJumpWait;

    public string String1;

    public string String2;

    public string String3;

    public string String4;

    public string String5;

    public UnityEngine.AudioSource NPCSound1;

    public UnityEngine.AudioSource NPCSound2;

    public UnityEngine.AudioSource NPCSound3;

    public float SpeechSoundWait;

    public float GoalShowSetting;

    private float GoalShow;

    public float PriceShowSetting;

    private float PriceShow;

    /// <summary>
    /// Shared countdown that drops by 2 per second: 80 gives 40 seconds idle before a line, and 5
    /// gives 2.5 seconds holding the finished text.
    /// </summary>
    private float Wait;

    public UnityEngine.GameObject UpperText;

    public KingMelonInsults()
    {
        this.sWidth = UnityEngine.Screen.width;
        this.sHeight = UnityEngine.Screen.height;
        this.TypedString = string.Empty;
        this.FinalString = string.Empty;
        this.i = 1;
        this.String1 = " ";
        this.String2 = " ";
        this.String3 = " ";
        this.String4 = " ";
        this.String5 = " ";
        this.GoalShowSetting = -1f;
        this.GoalShow = -1f;
        this.PriceShowSetting = -1f;
        this.PriceShow = -1f;
        this.Wait = 80f;
    }

    public virtual void Start()
    {
        // GoalShow and PriceShow are loaded only here, so their delays apply to the first cycle;
        // once they reach zero, steps 1 and 4 pass straight through on later cycles.
        this.GoalShow = this.GoalShowSetting;
        this.PriceShow = this.PriceShowSetting;
    }

    public virtual void Update()
    {
        if ((this.SpeakingSteps == 0) && (this.Status == 0))
        {
            this.Wait -= 2f * UnityEngine.Time.deltaTime;
            if (this.Wait < 0)
            {
                this.SpeakingSteps = 1;
                // Integer Range excludes its upper bound, so this yields 1 to 5, one value per
                // preset string.
                int sentence = UnityEngine.Random.Range(1, 6);
                if (sentence == 1)
                    this.FinalString = this.String1;
                
                if (sentence == 2)
                    this.FinalString = this.String2;
                
                if (sentence == 3)
                    this.FinalString = this.String3;
                
                if (sentence == 4)
                    this.FinalString = this.String4;
                
                if (sentence == 5)
                    this.FinalString = this.String5;
                
                this.Wait = 5f;
            }
        }
        
        if (this.SpeakingSteps == 1)
            if (this.GoalShow > 0)
                this.GoalShow -= 1 * UnityEngine.Time.deltaTime;
            else
            {
                this.SpeakingSteps = 2;
                this.NPCMug.active = true;
                this.LowerTextBubble.active = true;
                this.i = 0;
                this.TypedString = string.Empty;
            }
        
        
        if (this.SpeakingSteps == 2)
        {
            // Undoes the 0.005 drop made in Speech2: MugJumpWait starts at 1 and falls by 10 per
            // second, so the mug comes back up about 0.1 seconds later.
            if (this.MugJump == 1)
            {
                this.MugJumpWait -= 10 * UnityEngine.Time.deltaTime;
                if (this.MugJumpWait < 0)
                {
                    UnityEngine.Vector3 position = this.NPCMug.transform.position;
                    position.y += 0.005f;
                    this.NPCMug.transform.position = position;
                    this.MugJump = 0;
                }
            }
            
            if (this.TypedString.Length < this.FinalString.Length)
            {
                this.Speech2();
                // TypeWait grows by 350 per second, and a character is added once it exceeds 8; at
                // 60 frames per second that is about 5.8 per frame, so one character every second
                // frame.
                if (this.TypeWait > 8)
                {
                    this.TypedString = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.TypedString, this.FinalString[this.i]);
                    this.i++;
                    this.TypeWait = 0;
                }
                
                this.TypeWait += 350 * UnityEngine.Time.deltaTime;
            }
            else
            {
                this.Wait -= 2f * UnityEngine.Time.deltaTime;
                if (this.Wait < 0)
                    this.SpeakingSteps = 3;
                
            }
        }
        
        // When PriceShow is already spent, steps 3, 4 and 5 all run within one Update, because
        // each block sees the value set by the block above it.
        if (this.SpeakingSteps == 3)
        {
            this.SpeakingSteps = 4;
            this.i = 0;
            this.TypedString = string.Empty;
            this.NPCMug.active = false;
            this.LowerTextBubble.active = false;
        }
        
        if (this.SpeakingSteps == 4)
            if (this.PriceShow > 0)
                this.PriceShow -= 1 * UnityEngine.Time.deltaTime;
            else
                this.SpeakingSteps = 5;
        
        if (this.SpeakingSteps == 5)
        {
            this.SpeakingSteps = 0;
            this.Wait = 80f;
            this.NPCMug.active = false;
            this.LowerTextBubble.active = false;
        }
    }

    public virtual void OnGUI()
    {
        this.sWidth = UnityEngine.Screen.width;
        this.sHeight = UnityEngine.Screen.height;
        // The font scales with screen width; for example, 1280 pixels gives size 32.
        this.TextStyle.fontSize = this.sWidth / 40;
        if (this.SpeakingSteps == 5)
            UnityEngine.GUI.Box(new UnityEngine.Rect((this.UpperText.transform.position.x + 0.05f) * this.sWidth, this.sHeight * 0.025f, this.sWidth * 0.7f, this.sHeight), this.TypedString, this.TextStyle);
        
        // The left edge is UpperText's x plus 0.05, times screen width; for example, x 0.1 on a
        // 1280-wide screen gives 192 pixels, and the top sits at 83 percent of the height.
        if (this.SpeakingSteps == 2)
            UnityEngine.GUI.Box(new UnityEngine.Rect((this.UpperText.transform.position.x + 0.05f) * this.sWidth, this.sHeight * 0.83f, this.sWidth * 0.7f, this.sHeight), this.TypedString, this.TextStyle);
        
    }

    public virtual void Speech2()
    {
        // SpeechSoundWait falls by 10 per second and is reset to a random value from 1 to 3.8, so
        // clips start every 0.1 to 0.38 seconds while text is typing.
        this.SpeechSoundWait -= 10 * UnityEngine.Time.deltaTime;
        if (this.SpeechSoundWait < 0)
        {
            if (this.MugJump == 0)
            {
                UnityEngine.Vector3 position = this.NPCMug.transform.position;
                position.y -= 0.005f;
                this.NPCMug.transform.position = position;
                this.MugJump = 1;
                this.MugJumpWait = 1f;
            }
            
            // Stopping all three clips first keeps them from overlapping, and Range(1, 4) then
            // picks one of the three.
            this.NPCSound1.Stop();
            this.NPCSound2.Stop();
            this.NPCSound3.Stop();
            int soundNumber = UnityEngine.Random.Range(1, 4);
            if (soundNumber == 1)
                this.NPCSound1.Play();
            
            if (soundNumber == 2)
                this.NPCSound2.Play();
            
            if (soundNumber == 3)
                this.NPCSound3.Play();
            
            this.SpeechSoundWait = UnityEngine.Random.Range(1f, 3.8f);
        }
        
    }

    public virtual void InsultStop()
    {
        this.SpeakingSteps = 0;
        // A Wait of 40 means the next line comes 20 seconds after the script runs again, instead
        // of 40; deactivating the object stops Update and OnGUI until then.
        this.Wait = 40f;
        this.NPCMug.active = false;
        this.LowerTextBubble.active = false;
        this.gameObject.active = false;
    }

    public virtual void Main()
    {
    }
}
