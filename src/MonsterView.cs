/*
 * Draws the current monster and its health, and manages the two boss challenge buttons. init
 * registers a global click handler that dispatches clickSignal and plays the hit trigger, and
 * picks a random monster. UpdateData stores the monster model, which FixedUpdate then reads each
 * physics step to fill the health bar and text, so UpdateData must run before the first physics
 * step. The show methods attach each button's click action one frame after activating it, and the
 * hide methods remove it.
 */
using MainScene;
using System;
using System.Collections.Generic;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class MonsterView : View {
    public Text Checkpoint;
    public Text BossName;
    public Image Hp;
	public Text Hp_Text;
    public Button challengeBossButton;
    public Button outChallengeBossButton;

	public Signal clickSignal = new Signal ();
    public Action challengeBoss { get; set; }
    public Action outchallenge { get; set; }
    public String Trigger = "Injured";
	public Vector3 MonsterSize;
	public Vector3 MonsterPos;
	public Vector3 BossSize;
	public Vector3 BossPos;

    /// <summary>
    /// Ids are paired by index with both name arrays, so all three must keep the same length and
    /// order.
    /// </summary>
    private int[] monster_list = new int[]{12101,12103,12104,12105,12106,12107,12108,12109,12110,12111,12112,12113,12114,12115};
	private string[] monster_name_en = new string[]{"Bandit","Werewolf","Fire spirit","Zheng","Kill crab","Manman","Fish","Guard tomb demon","Pale ape","Demon","Blade&Soul","When Kang","Taowu","Money cat"};
	private string[] monster_name_cn = new string[]{"山贼","狼人","火灵","狰","巨蟹","蛮蛮","鱼人","守墓妖","苍猿","小妖","剑灵","当康","梼杌","招财猫"};
	/// <summary>
	/// Prefixes are indexed separately from the monster, and both prefix arrays must stay the same
	/// length.
	/// </summary>
	private string[] monster_prefix_en = new string[]{"Greedy","Lost","Anxious","Depressed","Self blame","Painful","Angry","Angry","Complain","Regret","Fallen"};
	private string[] monster_prefix_cn = new string[]{"贪婪的","迷失的","焦虑的","沮丧的","自责的","痛苦的","愤怒的","愤怒的","抱怨的","悔恨的","堕落的"};
    private Transform tf;
    private Animator ani;
    private IMonsterModel mm;
    public CopperEffect CopperBOOM;
    public GameObject CopperBOOMPrefab;
	/// <summary>
	/// Last initialised view, reached by the static sBoomEffect; null before any init.
	/// </summary>
	private static MonsterView self;
    public void init()
    {
		self = this;
		ClickEvent.ClickList += onClick;
		ani = GetComponent<Animator> ();
		tf = GetComponent<Transform> ();
        SwitchBoss();
		if(LanguageSwitching.language==LanguageSwitching.Language.cn_zh)
		{
			BossName.fontStyle = FontStyle.Normal ;
		}
    }

    private void onClick (Vector2 obj)
    {
        clickSignal.Dispatch ();
		ani.SetTrigger (Trigger);
	}

    private void onChallengeBoss()
    {
        if(challengeBoss!=null)
        {
            challengeBoss();
        }
    }

    public void ShowChallengeBossBtn()
    {
        challengeBossButton.gameObject.SetActive(true);
        // delayRun attaches the click action one frame after the button becomes active.
        this.StartCoroutine(delayRun(
            () => { 
                challengeBossButton.onClick.AddListener(delegate () {
                    if (challengeBoss != null)
                    {
                        
                        challengeBoss();
                    }
                });
                })
            );
    }

    public void ShowOutChallengeBossBtn()
    {
        outChallengeBossButton.gameObject.SetActive(true);
        this.StartCoroutine(delayRun(
            () => {
                outChallengeBossButton.onClick.AddListener(delegate () {
                    if (outchallenge != null)
                    {

                        outchallenge();
                    }
                });
            })
            );
    }

    public void HideChallengeBossBtn()
    {
        // Does nothing when the button is already hidden.
        if (challengeBossButton.gameObject.activeSelf)
        {
            challengeBossButton.gameObject.SetActive(false);
            challengeBossButton.onClick.RemoveAllListeners();
        }
    }

    public void HideOutChallengeBossBtn()
    {
        if (outChallengeBossButton.gameObject.activeSelf)
        {
            outChallengeBossButton.gameObject.SetActive(false);
            outChallengeBossButton.onClick.RemoveAllListeners();
        }
    }

	void FixedUpdate ()
	{
		// Fill is HP divided by MaxHP, e.g. 250 of 1000 fills a quarter.
		Hp.fillAmount = (float)(mm.HP/mm.MaxHP);
		if (mm.HP > 1000000)
		{
			Hp_Text.text = mm.HP.ToString("#.##e+0");
		}
		else
		{
			// Below a million, HP is rounded up, so 0.3 left shows 1.
			Hp_Text.text = Math.Ceiling(mm.HP).ToString();
		}
	}

    public void UpdateData(IMonsterModel mm)
    {
        this.mm = mm;
        // Id 0 means no monster has been chosen yet, so a random one is rolled and written into
        // the model.
        if (mm.id == 0)
        {
            SwitchBoss();
        }
        else
        {
            ani.SetInteger("Id",mm.id);
        }
		// Checkpoints past the maximum use the boss label, size and position, e.g. checkpoint 11
		// of 10.
		if(mm.SmallCheckpoint<=mm.MaxSmallCheckpoint)
		{
			Checkpoint.text = mm.SmallCheckpoint+"/"+mm.MaxSmallCheckpoint;
			tf.localScale = MonsterSize;
			tf.localPosition = MonsterPos;
		}
		else
		{
			Checkpoint.text = "BOSS";
			tf.localScale = BossSize;
			tf.localPosition = BossPos;
		}
        ani.SetInteger("Id", mm.id);
        
    }

    public void BoomEffect()
    {
        // Plays the current burst, then replaces it with a fresh inactive copy at the same
        // position for the next call.
        CopperBOOM.gameObject.SetActive(true);
        Vector3 v = CopperBOOM.gameObject.transform.position;
        CopperBOOM.BOOM();
        GameObject go = GameObject.Instantiate(CopperBOOMPrefab, v, Quaternion.identity);
        CopperBOOM = go.GetComponent<CopperEffect>();
        go.SetActive(false);
    }

    public static void sBoomEffect()
    {
        if (self != null)
        {
            self.BoomEffect();
        }
    }

    public void SwitchBoss()
    {
		// One index picks the id and the name together.
		int index = UnityEngine.Random.Range(0, monster_list.Length);
		int id = monster_list[index];
		ani.SetInteger("Id",id);
		if(LanguageSwitching.language == LanguageSwitching.Language.en_us)
		{
			BossName.text = monster_prefix_en[UnityEngine.Random.Range(0,monster_prefix_en.Length)]+" "+monster_name_en[index];
		}
		if(LanguageSwitching.language == LanguageSwitching.Language.cn_zh)
		{
			BossName.text = monster_prefix_cn[UnityEngine.Random.Range(0,monster_prefix_cn.Length)]+monster_name_cn[index];
		}

        // Before UpdateData has run the model is null, so the rolled id is only shown, not stored.
        if (mm != null)
        {
            mm.id = id;
        }
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unhooks the global click handler so a destroyed view gets no more clicks.
        ClickEvent.ClickList -= onClick;
    }

    private IEnumerator delayRun(Action ac)
    {
        // Waits one frame before running the action.
        yield return null;
        ac();
    }
}
