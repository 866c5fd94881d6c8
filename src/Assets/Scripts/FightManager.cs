/*
 * Runs a two-player match with one ball. Initialize finds the scene objects and must run first,
 * and ChangeGameState drives each round. FightStart loads the level, resets players, table and
 * props, and passes straight through Prepare (place the ball) to Begin (start input and AI after a
 * delay). Goal adds a point and enters End, which waits 0.9 seconds and then goes to GameOver once
 * either score reaches WinScore, or back to Prepare otherwise. FightExit destroys the table and
 * props, and the hit callback lets prop commands react to each ball hit.
 */
using System.Collections.Generic;
using UnityEngine;
using Fight;

public class FightManager : Singleton<FightManager> {

    public const int DELTA_SCORE_TO_SHOW_AD_BTN = 2;

    public Fight.EGameType GameType;
    public Fight.EGameDifficulty GameDif;
    public int CurLvPreStar;

    public Fight.Props.PropContainer PropContainer;

    /// <summary>
    /// SetHitIndex invokes this with the hitter's index. Prop commands add and remove handlers
    /// while their effect lasts, and the field is null when no handler is registered.
    /// </summary>
    private System.Action<Fight.EPlayerIndex> _playerHitCallback;

    private Transform _fightRoot;
    private Rigidbody2D _ball;
    private FightInput _fightInput;
    private Camera _fightCam;

    private Fight.CharacterData _player2;
    private Fight.CharacterData _player1;
    /// <summary>
    /// SetHitIndex sets this on every hit, and it is reset to None when a round ends.
    /// </summary>
    public Fight.EPlayerIndex LastHitBallPlayer { get; private set; }

    /// <summary>
    /// Loaded on the first FightStart and kept across matches. FightExit destroys it and sets it to
    /// null, and the effect methods below do nothing while it is null.
    /// </summary>
    private Fight.TableControl _tableControl;

    public Rigidbody2D Ball
    {
        get
        {
            return _ball;
        }
    }

    public bool RecoverLife;
    public uint CurLevelID;
    /// <summary>
    /// Filled from the config on FightStart using CurLevelID. PlayerAI.StartAction reads AISpeed
    /// and AIIncrease from it, so CurLevelID must be set before the fight starts.
    /// </summary>
    public LevelData CurLevelData;

    public float FightStartTime;

    public Transform PunchEffRoot;

    /// <summary>
    /// Overwritten by the level's WinScore on FightStart. A round that ends with either score at or
    /// above this value ends the match.
    /// </summary>
    public int WinScore = 7;

    public void Initialize()
    {
        // Each path must exist (FightRoot at the scene root, plus FightCamera, ball, Props,
        // player1 and player2 under it). If one is missing, Find returns null and the next member
        // access throws.
        _fightRoot = GameObject.Find("/FightRoot").transform;
        _fightInput = _fightRoot.GetComponent<FightInput>();
        _fightCam = _fightRoot.Find("FightCamera").GetComponent<Camera>();
        _ball = _fightRoot.Find("ball").GetComponent<Rigidbody2D>();

        PropContainer = new Fight.Props.PropContainer(_fightRoot.Find("Props"));

        // InitEffect searches under _fightRoot, so it has to follow the lookups above.
        InitEffect();

        _player1 = new CharacterData();
        _player2 = new CharacterData();
        _player1.pControl = _fightRoot.Find("player1").GetComponent<PlayerControl>();
        _player2.pControl = _fightRoot.Find("player2").GetComponent<PlayerControl>();
        _player2.pAI = _fightRoot.Find("player2").GetComponent<PlayerAI>();

        _player1.pControl.PlayerIndex = EPlayerIndex.One;
        _player2.pControl.PlayerIndex = EPlayerIndex.Two;
        // Init reads Ball and player two's control back from this manager, so it must come after
        // _ball and _player2.pControl are assigned.
        _player2.pAI.Init();
    }

    public void SetGameType(Fight.EGameType gameType)
    {
        GameType = gameType;
    }

    private EGameState _gameState = EGameState.End;
    /// <summary>
    /// FightStart and Prepare re-enter this method within the same call, and End re-enters it
    /// through a timer, so one call can run several states in a row.
    /// </summary>
    public void ChangeGameState(EGameState gameState)
    {
        _gameState = gameState;

        switch (_gameState)
        {
            case EGameState.FightStart:
                {
                    LoginRewardUI.ShowFirstLoginRewardUI();

                    MonoSingleton<AdController>.Instance.ClearEvent();
                    MonoSingleton<AdController>.Instance.GameStart(true);

                    MonoSingleton<GameAnalyticsManager>.Instance.BallSkin_Use(Singleton<SkinManager>.Instance.BallSkinData.ID);
                    MonoSingleton<GameAnalyticsManager>.Instance.TableSkin_Use(Singleton<SkinManager>.Instance.TableSkinData.ID);

                    // The level data must load before WinScore, the table asset and the prop
                    // container are set from it.
                    CurLevelData = Singleton<ConfigManager>.Instance.LevelData.GetData(CurLevelID);
                    WinScore = CurLevelData.WinScore;

                    Singleton<MessageCenter>.Instance.SendNotification(EMessage.FightStartElement);

                    CurLvPreStar = LocalRecord.Level_GetScore(CurLevelID);
                    Singleton<MessageCenter>.Instance.SendNotification(EMessage.ChangeLevelShow);

					//1、每一局游戏都会进行球皮肤和球桌皮肤的处理，没有就地板，球桌 
	                Singleton<SkinManager>.Instance.SetPlayerAndBallSkin();

                    // The first fight loads the table for this level. Later fights keep the
                    // existing table and only refresh its skin.
                    if (_tableControl == null)
                    {
                        _tableControl = Singleton<SkinManager>.Instance.LoadTable(CurLevelData.AssetName);
                    }
                    else
                    {
                        Singleton<SkinManager>.Instance.RefreshTableSkin(_tableControl);
                    }


                    PropContainer.ForceHide();
                    PropContainer.Initialize(CurLevelData);

                    MonoSingleton<SoundManager>.Instance.PlayerSound("show_level");
                    #region level AI

                    // In Single and Stage games PlayerAI steers player two. Otherwise the AI is
                    // disabled and player two copies player one's MaxSpeed and WinkSpeed.
                    if (FightCommon.IsSingleOrStage(GameType))
                    {
                        _player2.pAI.enabled = true;
                    }
                    else
                    {
                        _player2.pAI.enabled = false;
                        _player2.pControl.MaxSpeed = _player1.pControl.MaxSpeed;
                        _player2.pControl.WinkSpeed = _player1.pControl.WinkSpeed;
                    }
                    #endregion
                    HideWinEffect();
                    ClearPlayerData();
                    ResetPlayerPosition();
                    // A value of None places the first serve at posDown.
                    _goalPlayer = EPlayerIndex.None;
                    _fightInput.Init(GameType);
                    ShowFightTable(true);
                    HideFightBall();
                    FightStartTime = Time.time;

                    Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.FightStart, GameType);
                    if (GameType == EGameType.Stage)
                    {
                        MonoSingleton<GameAnalyticsManager>.Instance.PlayStage();
                        MonoSingleton<GameAnalyticsManager>.Instance.StageStart(CurLevelID);
                    }

                    // This falls through Prepare and then Begin inside this same call.
                    ChangeGameState(EGameState.Prepare);
                    break;
                }
            case EGameState.Prepare:
                // The serve side follows the last goal. After player One scores the ball starts at
                // posUp, and otherwise (None or Two) at posDown.
                ShowFightBall(_goalPlayer);
                ChangeGameState(EGameState.Begin);
                break;
            case EGameState.Begin:
                Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.RoundBegin);
                DelayStartInput(true);
                break;
            case EGameState.End:
                Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.RoundEnd);
                HideFightBall();
                MonoSingleton<SoundManager>.Instance.PlayerSound("goal");
                PropContainer.ClearCommand();
                LastHitBallPlayer = EPlayerIndex.None;
                // The decision waits 0.9 seconds. With WinScore 7, a score of 7–3 goes to GameOver
                // and 6–3 goes to the next Prepare.
                Scheduler.Instance.AddTimer(0.9f, false, () =>
                {
                    if (_player1.Score >= WinScore || _player2.Score >= WinScore)
                    {
                        ChangeGameState(EGameState.GameOver);
                    }
                    else
                    {
                        ChangeGameState(EGameState.Prepare);
                    }
                });
                break;
            case EGameState.GameOver:
                MonoSingleton<AdController>.Instance.GameStart(false);
                
                if (Singleton<PlayerData>.Instance.HasNextDayGift() && Singleton<PlayerData>.Instance.GetTipNextGift())
                {
                    Singleton<UIManager>.Instance.ShowGameUI("NextDayGiftUI", new object[] { true, OpenPackageUIEnum.GameOver });
                    Singleton<PlayerData>.Instance.SetTipNextGift();
                }
                Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.FightOver, CurLevelID, _player1.Score, _player2.Score);

                StopInput();
                // A tie counts as a win for player two, because One is picked only when player
                // one's score is strictly higher.
                EPlayerIndex winner = _player1.Score > _player2.Score ? EPlayerIndex.One : EPlayerIndex.Two;

                if (GameType == EGameType.Stage)
                {
                    if (_player1.Score > _player2.Score)
                    {
                        MonoSingleton<GameAnalyticsManager>.Instance.TimeForWinTheStage(CurLevelID, Time.time - FightStartTime);
                        MonoSingleton<GameAnalyticsManager>.Instance.StageComplete(CurLevelID, _player2.Score);
                        #region appRate
                        MonoSingleton<RateManager>.Instance.PassStage(CurLevelID);
                        #endregion
                    }
                    else
                    {
                        MonoSingleton<GameAnalyticsManager>.Instance.StageFailed(CurLevelID, _player1.Score);
                    }
                }
                else if (GameType == EGameType.Single)
                {
                    MonoSingleton<RateManager>.Instance.CompletedP1P2();
                    MonoSingleton<GameAnalyticsManager>.Instance.P1Finish(GameDif, _player1.Score > _player2.Score);
                    
                    MonoSingleton<AndroidCNDataRecord>.Instance.Add1PModeCompleted(GameDif);
                }
                else if (GameType == EGameType.Multi)
                {
                    MonoSingleton<RateManager>.Instance.CompletedP1P2();

                    MonoSingleton<GameAnalyticsManager>.Instance.P2Finish();
                    MonoSingleton<AndroidCNDataRecord>.Instance.Add2PModeCompleted();
                }
                // Stage mode saves stars and unlocks the next level here but leaves the prop
                // container set up. StageRecoverLife later either resumes or tears the props down,
                // while other modes tear them down immediately.
                if (GameType==EGameType.Stage)
                {
                    UpdateLevelScore(winner, FightCommon.GetStarByScore(_player1.Score, _player2.Score));
                    Singleton<UIManager>.Instance.ShowGameUI("StageSettlementUI", new object[] { _player1.Score, _player2.Score });
                }
                else
                {
                    Singleton<UIManager>.Instance.ShowGameUI("FightOverUI", new object[] { _player1.Score > _player2.Score });
                    MonoSingleton<AdController>.Instance.GameOver(GameType, winner == EPlayerIndex.One);
                    PropContainer.Uninitialize();
                    PropContainer.Clear();
                }

                ShowWinEffect(winner);              
                MonoSingleton<RateManager>.Instance.FightOver();

                break;
            case EGameState.FightExit:
                PropContainer.Uninitialize();
                HideFightBall();
                HideWinEffect();
                // Restores time scale 1 in case the exit came from a pause. Input is started at
                // once, and StopInput below stops it again.
                PauseGame(false,true);
                ShowFightTable(false);
                StopInput();
                _player2.pAI.ResetAI();
                PropContainer.Clear();


                // Destroying the table and nulling the field makes the next FightStart load it
                // again.
                GameObject.DestroyObject(_tableControl.gameObject);
                _tableControl = null;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Holds the side that scored last. ShowFightBall uses it to place the next serve, and
    /// FightStart resets it to None.
    /// </summary>
    private Fight.EPlayerIndex _goalPlayer;
    /// <summary>
    /// Any index other than One counts as a point for player two. The scorer is remembered for the
    /// next serve before the round ends.
    /// </summary>
    public void Goal(Fight.EPlayerIndex index)
    {
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.Goal, index);

        if (index == EPlayerIndex.One)
        {
            _player1.AddScore();
        }
        else
        {
            _player2.AddScore();
        }

        _goalPlayer = index;
        Singleton<ShakePhone>.Instance.Shake();
        Singleton<MessageCenter>.Instance.SendNotification(EMessage.Goal, index);

        ShowGoalEffect(index);
        ChangeGameState(EGameState.End);
    }

    public Fight.CharacterData GetPlayerData(Fight.EPlayerIndex index)
    {
        if (index == EPlayerIndex.One)
        {
            return _player1;
        }

        return _player2;
    }

    /// <summary>
    /// Pausing stops time and input at once. Unpausing restores time and restarts input and AI,
    /// either immediately or after DelayStartInput's 0.2 second timer.
    /// </summary>
    public void PauseGame(bool pause,bool immediately=false)
    {
        if (pause)
        {
            Time.timeScale = 0;
            _fightInput.StartWork(false);
        }
        else
        {
            Time.timeScale = 1;
            DelayStartInput(!immediately);
        }
    }

    /// <summary>
    /// Returns to the menu and flags it to open the level list only after a Stage game.
    /// </summary>
    public void ExitFight()
    {
        Singleton<AchieveManager>.Instance.RefreshAchievementState();
        MenuState.OpenLevelUI = (GameType == EGameType.Stage);
        MonoSingleton<Main>.Instance.ChangeState("MenuState");
    }

    public Vector2 GetBorderPositions(Vector2 pos,float radius)
    {       
        return GetDefaultBorderPositions(pos, radius);
    }

    /// <summary>
    /// Clamps only y into [-4.52 + radius, 4.52 - radius] and keeps x. For example, radius 0.5 and
    /// y 4.3 give 4.02. When radius exceeds 4.52 both clamps fire, and the bottom one, running
    /// last, wins.
    /// </summary>
    public Vector2 GetDefaultBorderPositions(Vector2 pos, float radius)
    {
        float y1 = 4.52f;
        float y2 = -4.52f;

        float x = pos.x;
        float y = pos.y;

        Vector2 newPos = pos;

        //top
        if (y > y1 - radius)
        {
            y = y1 - radius;
        }
        //bottom
        if (y < y2 + radius)
        {
            y = y2 + radius;
        }

        newPos.Set(x, y);

        return newPos;
    }

    public void UpdateLevelScore(Fight.EPlayerIndex win,int starCount)
    {
        // Only a Stage win is saved, and the next level unlocked is CurLevelID + 1.
        if (win == EPlayerIndex.One && GameType == EGameType.Stage)
        {
            LocalRecord.Level_SaveScore(CurLevelID, starCount);
            LocalRecord.Level_Unlock(CurLevelID + 1);
        }
    }

    /// <summary>
    /// Called on each ball hit. The callback receives the index that was just stored in
    /// LastHitBallPlayer.
    /// </summary>
    public void SetHitIndex(EPlayerIndex index)
    {
        LastHitBallPlayer = index;
        Singleton<AchieveManager>.Instance.TriggerEnter(EAchievementTrigger.HitBall, index);
        if (_playerHitCallback != null)
        {
            _playerHitCallback(LastHitBallPlayer);
        }
    }
    public void AddPlayerHitCallback(System.Action<Fight.EPlayerIndex> callback)
    {
        _playerHitCallback += callback;
    }

    public void DelPlayerHitCallback(System.Action<Fight.EPlayerIndex> callback)
    {
        // Removing a handler that was never added leaves the delegate unchanged.
        _playerHitCallback -= callback;
    }

    /// <summary>
    /// Recovering calls ReduceScore on player two and restarts from Prepare. Declining hides the
    /// win effect and tears down the props, and both paths close the recover-life UI.
    /// </summary>
    public void StageRecoverLife(bool recover)
    {
        if (recover)
        {
            RecoverLife = true;
            _player2.ReduceScore();
            ChangeGameState(EGameState.Prepare);

        }
        else
        {
            HideWinEffect();
            PropContainer.Uninitialize();
            PropContainer.Clear();
        }
        Singleton<MessageCenter>.Instance.SendNotification(EMessage.RecoverLifeUIClose);
    }

    /// <summary>
    /// Both paths start input and AI together. The default waits 0.2 seconds on the Scheduler
    /// first.
    /// </summary>
    public void DelayStartInput(bool delay=true)
    {
        if (!delay)
        {
            _fightInput.StartWork(true);
            StartAI(true);
        }
        else
        {
            Scheduler.Instance.AddTimer(0.2f, false, () =>
            {
                _fightInput.StartWork(true);
                StartAI(true);
            });
        }
    }

    public void StopInput()
    {
        _fightInput.StartWork(false);
        StartAI(false);
    }

    /// <summary>
    /// Only Single and Stage games run the AI, which matches the enabling in FightStart.
    /// </summary>
    public void StartAI(bool start)
    {
        if (FightCommon.IsSingleOrStage(GameType))
        {
            _player2.pAI.StartAction(start);
        }
    }

    public void ShowFightTable(bool show)
    {
        _fightCam.enabled = show;
    }

    public void HideFightBall()
    {
        // Velocity is zeroed before deactivating so the ball is at rest when it is shown again.
        SetBallDontMove();
        _ball.gameObject.SetActive(false);
    }

    public void ShowFightBall(EPlayerIndex pos)
    {
        switch (pos)
        {
            case EPlayerIndex.None:
                _ball.transform.localPosition = BallPos.posDown;
                break;
            case EPlayerIndex.One:
                _ball.transform.localPosition = BallPos.posUp;
                break;
            case EPlayerIndex.Two:
                _ball.transform.localPosition = BallPos.posDown;
                break;
            default:
                break;
        }

        _ball.gameObject.SetActive(true);
        // Zeroing velocity after placing the ball keeps the serve from carrying motion over from
        // the previous round.
        SetBallDontMove();
    }

    public void ResetPlayerPosition()
    {
        _player2.pControl.ResetPosition();
        _player1.pControl.ResetPosition();
    }

    public void ClearPlayerData()
    {
        _player2.Clear();
        _player1.Clear();
    }
    private void SetBallDontMove()
    {
        _ball.velocity = Vector2.zero;
    }

    public List<Fight.PunchEffect> bpEffects = new List<Fight.PunchEffect>();
    public List<Fight.PunchEffect> bwEffects = new List<Fight.PunchEffect>();

    public void InitEffect()
    {
        PunchEffRoot = _fightRoot.Find("PunchEffects");

        bpEffects.Add(_fightRoot.Find("PunchEffects/PunchEffect_bplayer").GetComponent<PunchEffect>());
        bwEffects.Add(_fightRoot.Find("PunchEffects/PunchEffect_bwall").GetComponent<PunchEffect>());
    }

    public void ShowPunchEffect(EPunchEffectType type, Vector3 pos, Vector3 dir, EEffectColorIndex color)
    {
        // Every punch effect is skipped when particles are turned off.
        if (!Singleton<ShakePhone>.Instance.NeedParticle)
        {
            return;
        }

        if (type == EPunchEffectType.Ball_Player)
        {
            ShowPunchEffect(bpEffects, pos, dir, color);
        }
        else 
        {
            ShowPunchEffect(bwEffects, pos, dir, color);
        }
    }

    /// <summary>
    /// Reuses the first effect that is not playing. When all are busy, effects[0] is cloned under
    /// PunchEffRoot, played and added, so two busy effects grow the list to three. The list needs
    /// at least one entry, which InitEffect provides; with none, the loop never runs and nothing
    /// shows.
    /// </summary>
    private void ShowPunchEffect(List<Fight.PunchEffect> effects, Vector3 pos, Vector3 dir, EEffectColorIndex color)
    {
        for (int i = 0; i < effects.Count; i++)
        {
            if (!effects[i].IsPlaying())
            {
                effects[i].ShowEffect(pos, dir, color);
                break;
            }

            // This is reached only when effects[i] is busy, so at the last index every entry was
            // busy.
            if (i == effects.Count - 1)
            {
                PunchEffect newEffect = CommonFunction.InstantiateObject<Fight.PunchEffect>(effects[0].gameObject, PunchEffRoot);
                newEffect.ShowEffect(pos, dir, color);
                effects.Add(newEffect);
                break;
            }
        }
    }

    public void HideWinEffect()
    {
        if (_tableControl == null)
        {
            return;
        }

        _tableControl.HideWinEffect();
    }

    public void ShowWinEffect(Fight.EPlayerIndex index)
    {
        // Stage mode never plays a win effect on the table.
        if (GameType == Fight.EGameType.Stage)
        {
            return;
        }

        if (_tableControl == null)
        {
            return;
        }

        _tableControl.PlayWinEffect(index);
    }

    public void ShowGoalEffect(Fight.EPlayerIndex index)
    {
        if (_tableControl == null)
        {
            return;
        }

        _tableControl.PlayGoalEffect(index);
    }
}
