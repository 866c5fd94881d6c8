/*
 * Plays music and sound effects through a pool of reusable AudioSource child objects.
 * RequireFromPool pops a source from the stack and records an AudioState for it. Each frame,
 * Update ramps looping sources in or out and pushes finished sources back onto the stack. Sound
 * effects are throttled per clip using AudioKey timestamps. Music and sound volumes are saved in
 * PlayerPrefs, where zero means muted, and _bgMusics tracks started background tracks by name.
 * Initialize must run first to fill the pool and load the volumes.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager> {

    public const string LOCAL_KEY_MUSIC = "LOCAL_KEY_MUSIC";
    public const string LOCAL_KEY_SOUND = "LOCAL_KEY_SOUND";

    private const float ConstSoundVolume = 1;
    private const float ConstMusicVolume = 1f;

    /// <summary>
    /// Nesting count of pause requests; the global listener stays paused while it is above zero.
    /// </summary>
    private int _muteCounter;

    AudioSource mMainAudioSource;
    AudioListener mListener;
    AudioSource mHeroSourcePoint;
    float _soundVolume = ConstSoundVolume;
    float _musicVolume = ConstMusicVolume;

    /// <summary>
    /// Idle sources on inactive children; sources in use are tracked in _audioState until Update
    /// returns them here.
    /// </summary>
    Stack<AudioSource> _soundSource = new Stack<AudioSource>();
    /// <summary>
    /// One entry per distinct clip holding its last play time, used to throttle rapid repeats.
    /// </summary>
    List<AudioKey> _audioKey = new List<AudioKey>();
    List<AudioState> _audioState = new List<AudioState>();

    /// <summary>
    /// Names of background tracks already started, so the same track is not started twice.
    /// </summary>
    List<string> _bgMusics = new List<string>();

    /// <summary>
    /// Initial pool size; RequireFromPool adds 4 more whenever the pool runs dry.
    /// </summary>
    int _initCount = 3;

    /// <summary>
    /// Last requested background track, kept even while muted so unmuting can resume it.
    /// </summary>
    string currentMusic = string.Empty;

    public SoundManager() {
    }

    /// <summary>
    /// Must run once before anything plays: fills the pool and loads the saved volumes.
    /// </summary>
    public void Initialize() {
        _muteCounter = 0;

        AddPool(_initCount);
        GetVolume();
    }

    void AddPool(int count) {
        for (int i = 0; i < count; i++) {
            // Named from the pool size at creation, giving audio0 to audio2 from Initialize.
            GameObject go = new GameObject("audio" + _soundSource.Count.ToString());
            // Kept inactive while idle; RequireFromPool activates it when handing it out.
            go.SetActive(false);
            go.transform.parent = transform;
            AudioSource source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            _soundSource.Push(source);
        }
    }
    /// <summary>
    /// Increments the mute counter. If the counter is
    /// greater than 0 all sounds are muted.
    /// </summary>
    public void IncrementMuteCounter() {
        // Calls must be paired with DecrementMuteCounter: two increments need two decrements
        // before audio resumes.
        if ((_muteCounter += 1) > 0) {
            AudioListener.pause = true;
        }
    }

    /// <summary>
    /// Decrements the mute counter.
    /// </summary>
    public void DecrementMuteCounter() {
        if ((_muteCounter -= 1) <= 0) {
            AudioListener.pause = false;
        }
    }

    /// <summary>
    /// Loop play.
    /// </summary>
    public void PlayLoop(AudioItem audioItem, float fadeTime) {
        if (audioItem == null || audioItem.clip == null) return;

        DoPlayLoop(audioItem, fadeTime);
    }
    /// <summary>
    /// Play Narrator
    /// </summary>
    public void PlayNarrator(AudioItem audioItem, ESourcePointType type = ESourcePointType.None) {
        if (audioItem == null || audioItem.clip == null) return;

        DoPlayNarrator(audioItem, type);
    }
    void DoPlayLoop(AudioItem audioItem, float fadeTime) {
        // Registers a fading-in state, so from the next frame Update replaces the _musicVolume set
        // here with a ramp from zero up to audioItem.volume over fadeTime.
        AudioSource audios = RequireFromPool(audioItem, true, fadeTime);
        audios.clip = audioItem.clip;
        audios.volume = _musicVolume;
        audios.Play();
    }

    public enum ESourcePointType {
        None,
        heroSource
    }
    /// <summary>
    /// Remembers the last source used on each channel; the stored value is null when DoPlayOnce
    /// throttled the clip.
    /// </summary>
    void DoPlayNarrator(AudioItem audioItem, ESourcePointType type = ESourcePointType.None) {
        switch(type) {
            case ESourcePointType.None://游戏音频声音，UI音频统一一个通道
                mMainAudioSource = DoPlayOnce(audioItem);
                break;
            case ESourcePointType.heroSource://领航员和英雄语音共享一个通道
                mHeroSourcePoint = DoPlayOnce(audioItem);
                break;
        }
    }

    AudioSource DoPlayOnce(AudioItem audioItem) {
        // Throttling is per clip, not per item. Example: with minInterval 0.1, a second request
        // 0.05 s after the first returns null and plays nothing.
        int keyIndex = FindKey(audioItem);
        AudioKey key = _audioKey[keyIndex];

        if (UnityEngine.Time.realtimeSinceStartup - key.lastTime <= audioItem.minInterval) 
            return null;

        // AudioKey is a struct, so the edited copy must be written back into the list to take
        // effect.
        key.lastTime = UnityEngine.Time.realtimeSinceStartup;
        _audioKey[keyIndex] = key;

        AudioSource audios = RequireFromPool(audioItem, false, 0);
        audios.volume = audioItem.volume;
        // Pitch is drawn between pitchRandom.x and pitchRandom.y; the default (1,1) gives normal
        // pitch.
        audios.pitch = Random.Range(audioItem.pitchRandom.x, audioItem.pitchRandom.y);
        audios.PlayOneShot(audioItem.clip);
        if (audios.pitch == 0) {
            Debug.LogWarning("Pitch is zero:" + audioItem.clip.name);
        }
        return audios;
    }

    /// <summary>
    /// Pops an idle source and records its AudioState so Update can fade it or recycle it. When the
    /// stack is empty it adds four sources and retries, so a source is always returned.
    /// audioItem.clip must not be null because its length is read.
    /// </summary>
    AudioSource RequireFromPool(AudioItem audioItem, bool isLoop, float fadeTime) {
        if (_soundSource.Count > 0) {
            AudioSource source = _soundSource.Pop();
            source.gameObject.SetActive(true);
            source.loop = isLoop;

            AudioState state = new AudioState();
            state.audio = source;
            state.stateTime = Time.realtimeSinceStartup;
            state.length = audioItem.clip.length;
            state.item = audioItem;

            // Only looping sources fade in; one-shots are instead recycled based on clip length.
            state.isFadingIn = isLoop;
            state.isFadingOut = false;
            state.fadeTime = fadeTime;

            _audioState.Add(state);

            return source;
        } else {
            AddPool(4);
            return RequireFromPool(audioItem, isLoop, fadeTime);
        }
    }

    public void StopAllLoopButBGM(float fadeTime) {
        DoStopAllLoopButBGM(fadeTime);
    }

    public void StopLoop(AudioItem audioItem, float fadeTime) {
        if (audioItem == null || audioItem.clip == null) return;

        DoStopLoop(audioItem, fadeTime);
    }

    void DoStopAllLoopButBGM(float fadeTime) {
        // Marks every tracked entry as fading out from its current volume; one-shot entries are
        // unaffected because Update reads the fade flags only for looping sources.
        for (int i = 0; i < _audioState.Count; i++) {
            AudioState state = _audioState[i];
            state.isFadingIn = false;
            state.isFadingOut = true;
            state.stateTime = Time.realtimeSinceStartup;
            state.fadeTime = fadeTime;
            state.fadeOutStartVolume = state.audio.volume;
            _audioState[i] = state;
        }
    }

    void DoStopLoop(AudioItem audioItem, float fadeTime) {
        for (int i = 0; i < _audioState.Count; i++) {
            // Compares item references, so only the same AudioItem instance given to PlayLoop
            // matches, and only the first match is stopped.
            if (_audioState[i].item == audioItem) {
                AudioState state = _audioState[i];
                state.isFadingIn = false;
                state.isFadingOut = true;
                state.stateTime = Time.realtimeSinceStartup;
                state.fadeTime = fadeTime;
                state.fadeOutStartVolume = state.audio.volume;
                _audioState[i] = state;
                break;
            }
        }
    }
    void DoStopLoop(string name, float fadeTime) {
        for (int i = 0; i < _audioState.Count; i++) {
            // Matches by item name, which is how background tracks created inside PlayerBG are
            // found.
            if (_audioState[i].item.name == name) {
                AudioState state = _audioState[i];
                state.isFadingIn = false;
                state.isFadingOut = true;
                state.stateTime = Time.realtimeSinceStartup;
                state.fadeTime = fadeTime;
                state.fadeOutStartVolume = state.audio.volume;
                _audioState[i] = state;
                break;
            }
        }
    }
    int FindKey(AudioItem audioItem) {
        int len = _audioKey.Count;
        for (int i = 0; i < len; i++) {
            // Linear search by clip reference; the list gains one entry per distinct clip and
            // nothing here removes entries.
            if (_audioKey[i].key == audioItem.clip) {
                return i;
            }
        }

        AudioKey key = new AudioKey();
        key.key = audioItem.clip;
        // A far-past time makes the first play of any clip pass the interval check.
        key.lastTime = -1000;
        _audioKey.Add(key);
        return _audioKey.Count - 1;
    }

    /// <summary>
    /// Advances every tracked source using real time, so fades and cleanup continue when
    /// Time.timeScale is zero. The index advances only when an entry is kept, because RemoveAt
    /// shifts the next entry into slot i.
    /// </summary>
    void Update() {

        int i = 0;
        while (i < _audioState.Count) {
            AudioState state = _audioState[i];

            if (state.audio.loop) {
                if (state.isFadingIn) {
                    if (Time.realtimeSinceStartup - state.stateTime < state.fadeTime) {
                        // Example: fadeTime 0.1 and 0.05 s elapsed gives proc 0.5, so the volume
                        // is half the item volume.
                        float proc = (Time.realtimeSinceStartup - state.stateTime) / state.fadeTime;
                        state.audio.volume = state.item.volume * proc;
                    } else {
                        state.audio.volume = state.item.volume;
                        state.isFadingIn = false;
                    }
                    _audioState[i] = state;
                    i++;
                } else if (state.isFadingOut) {
                    if (Time.realtimeSinceStartup - state.stateTime < state.fadeTime) {
                        // Ramps down to zero from the volume captured when the stop began.
                        float proc = 1 - (Time.realtimeSinceStartup - state.stateTime) / state.fadeTime;
                        state.audio.volume = state.fadeOutStartVolume * proc;
                        _audioState[i] = state;
                        i++;
                    } else {
                        // Fade finished: the source is cleared, deactivated and pushed back for
                        // reuse, and its state is removed.
                        state.audio.volume = 0;
                        state.isFadingOut = false;
                        state.audio.clip = null;
                        state.audio.gameObject.SetActive(false);
                        _soundSource.Push(state.audio);
                        _audioState.RemoveAt(i);
                    }
                } else {
                    i++;
                }
            } else {
                // One-shots are recycled one second after their clip length, so a 2 s clip frees
                // its source after 3 s.
                if (Time.realtimeSinceStartup - state.stateTime > state.length + 1) {
                    state.audio.clip = null;
                    state.audio.gameObject.SetActive(false);
                    _soundSource.Push(state.audio);
                    _audioState.RemoveAt(i);
                } else {
                    i++;
                }
            }
        }
    }

    public void FindAudioListener() {
        // Reuses the cached listener while it is enabled and active. Otherwise it picks the first
        // active listener found, and only if there is none adds one to the main camera or, failing
        // that, any camera.
        if (mListener == null || !GetActive(mListener)) {
            AudioListener[] listeners = (Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[]);

            if (listeners != null) {
                for (int i = 0; i < listeners.Length; ++i) {
                    if (GetActive(listeners[i])) {
                        mListener = listeners[i];
                        break;
                    }
                }
            }

            if (mListener == null) {
                Camera cam = Camera.main;
                if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;

                if (cam != null) {
                    mListener = cam.gameObject.AddComponent<AudioListener>();
                }
            }
        }
    }

    public bool IsMute() {
        // Only music volume decides this; sound effect volume is separate.
        return _musicVolume <= 0;
    }

    public void SetMusicMute(bool mute) {
        if (mute) {
            // Stopping first fades out the playing loops and clears _bgMusics, so unmuting can
            // start currentMusic again.
            StopAllMusic();
            _musicVolume = 0;
        } else {
            _musicVolume = ConstMusicVolume;
            // Restarts the remembered track, or does nothing if none was requested.
            PlyaerCurrentBG();
        }
        PlayerPrefs.SetFloat(LOCAL_KEY_MUSIC, _musicVolume);
    }

    public void SetSoundMute(bool mute) {
        if(mute) {
            _soundVolume = 0f;
        }
        else {
            _soundVolume = ConstSoundVolume;
        }
        PlayerPrefs.SetFloat(LOCAL_KEY_SOUND, _soundVolume);
    }

    private void GetVolume() {
        // A missing key means the volume was never saved, giving full volume 1.
        if (PlayerPrefs.HasKey(LOCAL_KEY_MUSIC))
            _musicVolume = PlayerPrefs.GetFloat(LOCAL_KEY_MUSIC);
        else {
            _musicVolume = ConstMusicVolume;
        }

        if (PlayerPrefs.HasKey(LOCAL_KEY_SOUND)) {
            _soundVolume = PlayerPrefs.GetFloat(LOCAL_KEY_SOUND);
        } else {
            _soundVolume = ConstSoundVolume;
        }
    }

    public void PlayerBG(string musicName) {
        currentMusic = musicName;
        // currentMusic is set before the mute check so a track requested while muted still starts
        // when music is unmuted.
        if(IsMute()) {
            return;
        }
        if(_bgMusics.Contains(musicName)) {
            return;
        }
        _bgMusics.Add(musicName);

        AudioItem audioItem = new AudioItem();
        audioItem.name = musicName;
        audioItem.volume = _musicVolume;
        audioItem.clip = ResourceManager.Instance.LoadAudioClip(musicName);
        // 1f / 100 is a 0.01 s fade-in, almost immediate; resuming through PlyaerCurrentBG uses
        // 0.1 s.
        PlayLoop(audioItem, 1f / 100);
    }
    public void PlyaerCurrentBG() {
        if(string.IsNullOrEmpty(currentMusic)) {
            return;
        }
        if(_bgMusics.Contains(currentMusic)) {
            return;
        }
        _bgMusics.Add(currentMusic);

        AudioItem audioItem = new AudioItem();
        audioItem.name = currentMusic;
        audioItem.volume = _musicVolume;
        audioItem.clip = ResourceManager.Instance.LoadAudioClip(currentMusic);
        PlayLoop(audioItem, 1f / 10);
    }
    public void PlayerSound(string soundName, float volume = 0.8f, ESourcePointType type = ESourcePointType.None) {
        // A zero sound volume skips loading the clip entirely; otherwise the per-call volume is
        // scaled, so 0.8 at volume 1 plays at 0.8.
        if(_soundVolume <= 0) {
            return;
        }
        AudioItem audioItem = new AudioItem();
        audioItem.name = soundName;
        audioItem.volume = volume * _soundVolume;
        audioItem.clip = ResourceManager.Instance.LoadAudioClip(soundName);
        PlayNarrator(audioItem, type);
    }
    public void StopSound() {
    }
    public void StopMusic(string musicName) {
        // Only names started through PlayerBG or PlyaerCurrentBG are tracked here.
        if(!_bgMusics.Contains(musicName)) {
            return;
        }
        DoStopLoop(musicName, 1f / 10);
        _bgMusics.Remove(musicName);
    }
    public void StopAllMusic() {
        DoStopAllLoopButBGM(1f / 10);
        _bgMusics.Clear();
    }

    public bool NowIsSoundPlaying() {
        // Reflects only the last heroSource request; null when nothing has played on that channel
        // or the last request was throttled.
        if(mHeroSourcePoint == null)
            return false;
        return mHeroSourcePoint.isPlaying;
    }

    private bool GetActive(Behaviour mb) {
        // Unity's bool conversion also rejects destroyed objects.
        return mb && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Per-clip throttle record; being a struct, edits must be written back into _audioKey.
    /// </summary>
    struct AudioKey {
        public AudioClip key;
        public float lastTime;
    }
    /// <summary>
    /// Bookkeeping for one source in use: stateTime is when play or the current fade began, and
    /// length is the clip duration used to recycle one-shots.
    /// </summary>
    struct AudioState {
        public AudioSource audio;
        public float stateTime;
        public float length;

        public bool isFadingIn;
        public bool isFadingOut;
        public float fadeTime;
        public float fadeOutStartVolume;
        public AudioItem item;
    }
}

/// <summary>
/// Describes one playback request: minInterval throttles repeats of the same clip and pitchRandom
/// is the range the pitch is drawn from.
/// </summary>
public class AudioItem {
    public AudioClip clip;
    public float minInterval = 0.1f;
    public Vector2 pitchRandom = Vector2.one;
    public float volume = 0.3f;
    public string name = string.Empty;

}
