/*
 * Plays the example game end to end through `Host`, which loads scenes, clicks buttons, presses
 * keys and advances time, and then checks what `Engine`, `GameObject.Find`, `PlayerPrefs`, the
 * `my_global` fields and the console show. xUnit builds a new `GameTests` for each test, so the
 * constructor resets the shared static state before every test. Test parallelization is turned off
 * because all tests share that one static state. Timed checks pair a `Host.Wait` just before a
 * change with one just after it, which pins when the change happens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of ../shared/game.md, played through the example's scenes and host.
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console during one test. Tests look for lines such as the
    /// score followed by a newline.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Clears saved prefs and zeroes the chapter and state globals so a test never sees values left
    /// by an earlier one. The console is redirected last, so only this test's output lands in
    /// `log`.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        my_global.gamestt = 0;
        my_global.now_novel_idx = 0;
        Console.SetOut(log);
    }

    /// <summary>
    /// `Get` has no null check, so a missing object fails the test at this lookup.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Any object `Find` returns counts as shown. Objects that may be inactive or destroyed are
    /// read from `Engine.objects` instead.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static string Said(string name) => Get<Text>(name).text;
    static string Video() => Get<VideoPlayer>("screen").clip.name;
    /// <summary>
    /// Splitting on `\n` keeps a trailing empty entry when the asset ends with a newline. The
    /// chapter-end test counts that entry as a line.
    /// </summary>
    static string[] Lines(string name) => Scenes.Asset(name).text.Split('\n');
    /// <summary>
    /// `Host.Click` returns null on success. On a refusal it returns a message, which contains
    /// "hidden" when the UI is hidden, so this helper fails the test on any refusal.
    /// </summary>
    static void Click(string name) => Assert.Null(Host.Click(name));

    /// <summary>
    /// The chapter index must be set before loading, since `NovelScene` picks its background from
    /// it. Chapter 2 shows `novel_bg_2`.
    /// </summary>
    static void Novel(int chapter, int clicks)
    {
        my_global.now_novel_idx = chapter;
        Host.Load("NovelScene");
        for (int i = 0; i < clicks; i++) Click("btn_next");
    }

    /// <summary>
    /// Video 0 needs no click because `ActScene` starts on `video_0`.
    /// </summary>
    static void Act(int video)
    {
        Host.Load("ActScene");
        if (video > 0) Click("btn_video_" + video);
    }

    /// <summary>
    /// Inclusive on both ends. With the default tolerance, an expected 1.2 accepts 1.15 through
    /// 1.25.
    /// </summary>
    static void Within(float expected, float actual, float tolerance = 0.05f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

    [Fact]
    public void Start_plays_the_click_shows_loading_then_the_saved_chapter()
    {
        Host.Load("StartScene");
        Click("btn_start");
        var click = Get<AudioSource>("my_sounds");
        Assert.True(click.isPlaying);
        Assert.Equal(1, click.volume);
        Assert.True(Shown("loading"));
        // At 1.3 s after the click the start scene is still loaded, and by 1.6 s the novel scene
        // is. The switch falls between those two waits.
        Host.Wait(1.3f);
        Assert.Equal("StartScene", Engine.scene);
        Host.Wait(0.3f);
        Assert.Equal("NovelScene", Engine.scene);
        Assert.True(Shown("novel_bg_0"));
        // The frame stays hidden until the first line is read.
        Assert.False(Shown("waku"));
    }

    [Fact]
    public void Chapter_jump_loads_chapter_3()
    {
        Host.Load("StartScene");
        // Taken from `Engine.objects` before the click, because the jump replaces the scene at
        // once with no wait. The button numbers are one above the background index: chapter 3
        // shows `novel_bg_2`.
        var loading = Engine.objects.First(o => o.name == "loading");
        Click("btn_chapter_3");
        Assert.True(loading.activeSelf);
        Assert.True(Shown("novel_bg_2"));
        Assert.False(Shown("novel_bg_0"));
    }

    [Fact]
    public void Reading_puts_the_next_line_in_the_frame()
    {
        Novel(0, 1);
        Assert.True(Get<AudioSource>("my_sounds").isPlaying);
        Assert.Equal(Lines("novel_0")[0], Said("talk"));
        Click("btn_next");
        Assert.Equal(Lines("novel_0")[1], Said("talk"));
    }

    [Theory]
    [InlineData(0, "NovelScene", "btn_sel_0")]
    [InlineData(1, "NovelScene", "novel_bg_2")]
    [InlineData(2, "FinScene", "fin")]
    public void Chapter_end_follows_its_mode(int chapter, string scene, string shown)
    {
        // After as many clicks as the chapter has lines, the last line is showing and the choices
        // are still hidden. The next click applies the chapter's end: chapter 0 shows choices,
        // chapter 1 moves on to chapter index 2, and chapter 2 goes to the fin scene.
        int lines = Lines("novel_" + chapter).Length;
        Novel(chapter, lines);
        Assert.False(Shown("btn_sel_0"));
        Click("btn_next");
        Assert.Equal(scene, Engine.scene);
        Assert.True(Shown(shown));
    }

    [Fact]
    public void Choice_saves_the_pick_and_loads_the_act()
    {
        Novel(0, 4);
        Click("btn_sel_1");
        // The index of the picked button is saved under `key_act_idx`, so `btn_sel_1` stores 1.
        Assert.Equal(1, PlayerPrefs.GetInt("key_act_idx", 0));
        Assert.Equal("ActScene", Engine.scene);
    }

    [Fact]
    public void Finish_restart_and_back()
    {
        Novel(0, 1);
        Click("btn_fin");
        // Finishing sets state 9 and hides the frame, and restart puts the state back to 0. The
        // back button changes the scene without any wait.
        Assert.Equal(9, my_global.gamestt);
        Assert.False(Shown("waku"));
        Click("btn_restart");
        Assert.Equal(0, my_global.gamestt);
        Click("btn_back");
        Assert.Equal("StartScene", Engine.scene);
    }

    [Fact]
    public void Video_pick_changes_voice_video_point_captions_sound_and_level()
    {
        Act(3);
        Assert.True(Get<AudioSource>("click").isPlaying);
        var voice = Get<AudioSource>("voice");
        Assert.Equal("voice_3", voice.clip.name);
        Assert.True(voice.isPlaying);
        Assert.Equal("video_3", Video());
        // Video 3 moves the point to (300, -300, 0) and shows only `sound_3` out of `sound_0` to
        // `sound_7`. It also puts the screen in level 1, the band for videos 1 to 3.
        Assert.Equal(new Vector3(300, -300, 0), GameObject.Find("point").transform.position);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 8).Where(i => Shown("sound_" + i)));
        Assert.Equal(1, Get<Animator>("screen").values["stt"]);
        Host.Wait(1.6f);
        Assert.Equal(Lines("talk_1")[0], Said("talk_text"));

        // The voice is stopped so the next check can tell whether a repeat click starts it again.
        // Picking the current video again neither replays the voice nor restarts the caption.
        voice.Stop();
        Click("btn_video_3");
        Assert.False(voice.isPlaying);
        Assert.Equal(Lines("talk_1")[0], Said("talk_text"));
    }

    [Fact]
    public void Next_and_previous_step_one_video()
    {
        Act(0);
        Click("btn_next");
        Click("btn_next");
        Assert.Equal("video_2", Video());
        Click("btn_prev");
        Assert.Equal("video_1", Video());
    }

    [Theory]
    [InlineData(0, "btn_prev")]
    [InlineData(7, "btn_next")]
    public void Next_and_previous_stop_at_the_ends(int video, string button)
    {
        Act(video);
        Get<AudioSource>("voice").Stop();
        Click(button);
        // At either end the button leaves the video unchanged. Because the voice was stopped
        // first, its silence shows nothing was replayed.
        Assert.Equal("video_" + video, Video());
        Assert.False(Get<AudioSource>("voice").isPlaying);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(6, 2)]
    [InlineData(7, 3)]
    public void Level_follows_the_video_band(int video, int level)
    {
        Act(video);
        // The data gives videos 1–3 level 1, 4–6 level 2 and 7 level 3. Character speed is 1 + 2 ×
        // level, so level 2 gives 5. Music pitch for levels 1, 2 and 3 is 1, 1.1 and 1.2. The
        // heart appears from level 2 and `toiki` only at level 3.
        Assert.Equal(1 + 2f * level, Get<Animator>("chara").GetFloat("speed"));
        Within(new[] { 1, 1, 1.1f, 1.2f }[level], Get<AudioSource>("bgm").pitch, 0.001f);
        Assert.Equal(level, Get<Animator>("screen").values["stt"]);
        Assert.Equal("face_" + level, Get<Image>("face_icon").sprite.name);
        Assert.Equal(level >= 2, Shown("heart"));
        Assert.Equal(level >= 3, Shown("toiki"));

        // Video 0 brings everything back to level 0 and hides all three level markers.
        Click("btn_video_0");
        Assert.Equal(0, Get<Animator>("screen").values["stt"]);
        Assert.Equal(1f, Get<Animator>("chara").GetFloat("speed"));
        Assert.False(Shown("face_icon") || Shown("heart") || Shown("toiki"));
    }

    [Fact]
    public void Captions_type_wait_and_start_over()
    {
        Host.Load("ActScene");
        var text = Get<Text>("talk_text");
        Func<string> shows = () => text.gameObject.activeInHierarchy ? text.text : null;
        // Frame k is sampled k × 0.1 s after loading, and a null entry means the caption object is
        // inactive. Ranges exclude their end, so `frames[12..23]` covers 1.2 s to 2.2 s. At 0.4 s
        // five letters show and at 2.4 s the second line has begun. At 4.9 s the caption is empty,
        // it stays hidden from 5.0 s to 7.9 s, and at 8.0 s the first line starts again.
        var frames = new[] { shows() }.Concat(Enumerable.Range(0, 80).Select(_ => { Host.Wait(0.1f); return shows(); })).ToArray();
        string first = Lines("talk_0")[0], second = Lines("talk_0")[1];
        Assert.Equal(first[..5], frames[4]);
        Assert.True(frames[12..23].All(t => t == first));
        Assert.Equal(second[..1], frames[24]);
        Assert.True(frames[38..49].All(t => t == second));
        Assert.Equal("", frames[49]);
        Assert.True(frames[50..80].All(t => t == null));
        Assert.Equal(first[..1], frames[80]);
    }

    [Fact]
    public void Act_end_loads_chapter_2()
    {
        Act(0);
        Click("btn_fin");
        Assert.Equal("NovelScene", Engine.scene);
        // Ending the act always returns to chapter index 1.
        Assert.True(Shown("novel_bg_1"));
    }

    [Fact]
    public void Ui_and_character_hide_and_show()
    {
        Act(0);
        Click("btn_hide");
        Assert.False(Shown("ui"));
        // While the UI is hidden, video buttons are refused. After `btn_show` the same click
        // succeeds.
        Assert.Contains("hidden", Host.Click("btn_video_1"));
        Click("btn_show");
        Click("btn_video_1");
        // The eyes are fetched from `Engine.objects` because hiding the character makes them
        // inactive in the hierarchy.
        var eyes = Engine.objects.First(o => o.name == "eyes");
        Click("btn_chara");
        Assert.False(Shown("chara"));
        Assert.False(eyes.activeInHierarchy);
        Click("btn_chara");
        Assert.True(Shown("chara"));
    }

    [Theory]
    [InlineData("StartScene", "btn_extra", "GameScene")]
    [InlineData("ActScene", "btn_back", "StartScene")]
    [InlineData("ActScene", "btn_end", "FinScene")]
    public void Scene_buttons_load_their_scene(string from, string button, string to)
    {
        // A score of 1 unlocks the extra button. These loads happen on the next update, hence the
        // 0.1 s wait.
        PlayerPrefs.SetInt("key_my_score_1", 1);
        Host.Load(from);
        Click(button);
        Host.Wait(0.1f);
        Assert.Equal(to, Engine.scene);
    }

    [Fact]
    public void Score_adds_one_and_shows_separators()
    {
        PlayerPrefs.SetInt("key_my_score_1", 1233);
        Act(0);
        Click("btn_score");
        // The stored score goes from 1233 to 1234 and is shown with thousands separators.
        Assert.Equal(1234, PlayerPrefs.GetInt("key_my_score_1", 0));
        Assert.Equal("1,234", Said("score"));
    }

    [Fact]
    public void Score_stops_at_its_cap()
    {
        PlayerPrefs.SetInt("key_my_score_1", 9999998);
        Act(0);
        Click("btn_score");
        Click("btn_score");
        // Two clicks from 9,999,998 would reach 10,000,000, but the label stops at 9,999,999.
        Assert.Equal("9,999,999", Said("score"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(3, true)]
    public void Extra_unlocks_with_a_score(int score, bool enabled)
    {
        PlayerPrefs.SetInt("key_my_score_1", score);
        Host.Load("StartScene");
        Assert.Equal(enabled, Get<Button>("btn_extra").interactable);
        // The start scene writes the saved score and a newline to the console. A score of 3
        // enables the extra button and 0 leaves it off.
        Assert.Contains(score + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void Reset_deletes_the_saved_values()
    {
        PlayerPrefs.SetInt("key_my_score_1", 5);
        PlayerPrefs.SetInt("key_act_idx", 1);
        Host.Load("StartScene");
        Click("btn_reset");
        Assert.Equal("0", Said("score"));
        Assert.False(Get<Button>("btn_extra").interactable);
        // Reset removes `key_act_idx` entirely, so the default -1 comes back. It also zeroes the
        // score label and locks the extra button.
        Assert.Equal(-1, PlayerPrefs.GetInt("key_act_idx", -1));
    }

    [Fact]
    public void Keys_click_their_buttons()
    {
        Host.Load("StartScene");
        // In the start scene, right arrow acts as start and shows the loading screen. In the novel
        // it reads a line, and in the act arrows step through videos. Escape returns to the start
        // scene on the next update in both.
        Host.Key("RightArrow");
        Assert.True(Shown("loading"));
        Novel(0, 0);
        Host.Key("RightArrow");
        Assert.Equal(Lines("novel_0")[0], Said("talk"));
        Host.Key("Escape");
        Host.Wait(0.1f);
        Assert.Equal("StartScene", Engine.scene);
        Act(0);
        Host.Key("RightArrow");
        Host.Key("RightArrow");
        Host.Key("LeftArrow");
        Assert.Equal("video_1", Video());
        Host.Key("Escape");
        Host.Wait(0.1f);
        Assert.Equal("StartScene", Engine.scene);
    }

    [Fact]
    public void A_key_without_a_button_logs_and_does_nothing()
    {
        Novel(0, 0);
        // The novel scene has no button for left arrow, so the key only logs "L".
        Host.Key("LeftArrow");
        Host.Wait(0.1f);
        Assert.Contains("L" + Environment.NewLine, log.ToString());
        Assert.Equal("NovelScene", Engine.scene);
        Assert.False(Shown("waku"));
    }

    [Fact]
    public void Voice_plays_once_and_stops_while_the_music_loops()
    {
        Act(0);
        var bgm = Get<AudioSource>("bgm");
        // The act's music loops, and the voice plays `voice_0` once without looping until
        // `btn_voice_off` stops it.
        Assert.True(bgm.isPlaying && bgm.loop);
        Assert.Equal("bgm_act", bgm.clip.name);
        Click("btn_voice");
        var voice = Get<AudioSource>("voice");
        Assert.True(voice.isPlaying);
        Assert.False(voice.loop);
        Assert.Equal("voice_0", voice.clip.name);
        Click("btn_voice_off");
        Assert.False(voice.isPlaying);
    }

    [Fact]
    public void Mute_silences_until_the_next_click_sound()
    {
        Host.Load("StartScene");
        Click("btn_mute");
        var click = Get<AudioSource>("my_sounds");
        // Mute sets the click sound's volume to 0, and the next click sound puts it back to 1 as
        // it plays.
        Assert.Equal(0, click.volume);
        Click("btn_start");
        Assert.Equal(1, click.volume);
        Assert.True(click.isPlaying);
    }

    [Fact]
    public void Music_plays_the_title_theme_and_switches()
    {
        Host.Load("StartScene");
        var bgm = Get<AudioSource>("bgm");
        Assert.Equal("bgm_title", bgm.clip.name);
        Assert.True(bgm.isPlaying && bgm.loop);
        // The title music loops at volume 0.2, and `btn_bgm` swaps in `bgm_game` and keeps
        // playing.
        Assert.Equal(0.2f, bgm.volume);
        Click("btn_bgm");
        Assert.Equal("bgm_game", bgm.clip.name);
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void Motions_swing_shake_bob_and_punch()
    {
        Host.Load("StartScene");
        var logo = GameObject.Find("logo").transform;
        Host.Wait(1);
        // The logo scale is near 1.2 at 1 s and back near 1 at 2 s.
        Within(1.2f, logo.localScale.x);
        Host.Wait(1);
        Within(1, logo.localScale.y);

        // Video 7 reaches level 3, which shows both the heart and `toiki`.
        Act(7);
        var toiki = GameObject.Find("toiki").transform;
        var heart = GameObject.Find("heart").transform;
        Host.Wait(1);
        Within(20, toiki.localPosition.y, 1);
        Assert.NotEqual(default, heart.localPosition);
        // After 1 s the heart has moved off the origin while staying within 5 units sideways. Stop
        // freezes it for 0.5 s and go resumes the motion.
        Assert.InRange(Math.Abs(heart.localPosition.x), 0, 5);
        Click("btn_heart_stop");
        var stopped = heart.localPosition;
        Host.Wait(0.5f);
        Assert.Equal(stopped, heart.localPosition);
        Click("btn_heart_go");
        Host.Wait(0.2f);
        Assert.NotEqual(stopped, heart.localPosition);

        var spark = GameObject.Find("spark").transform;
        Click("btn_score");
        Host.Wait(0.9f);
        // 0.9 s after a score click the spark is over twice its width.
        Assert.True(spark.localScale.x > 2);
    }

    [Fact]
    public void Title_types_in_over_two_seconds()
    {
        Host.Load("StartScene");
        Assert.Equal("", Said("title"));
        Host.Wait(1);
        // The 24 characters of the title appear at 12 per second: 12 after 1 s and all of them
        // after 2 s.
        Assert.Equal("Games graphi", Said("title"));
        Host.Wait(1);
        Assert.Equal("Games graphics and media", Said("title"));
    }

    [Fact]
    public void Character_keeps_its_motion_and_blinks()
    {
        Act(0);
        var animator = Get<Animator>("chara");
        // Within 0.1 s the character resets its speed to 1 and its `stt` to 1, overriding both
        // writes.
        animator.speed = 4;
        animator.SetInteger("stt", 0);
        Host.Wait(0.1f);
        Assert.Equal(1, animator.speed);
        Assert.Equal(1, animator.values["stt"]);

        var eyes = Engine.objects.First(o => o.name == "eyes");
        var open = Enumerable.Range(0, 120).Select(_ => { Host.Wait(0.1f); return eyes.activeSelf; }).ToArray();
        // Samples are 0.1 s apart over 12 s. Splitting on active samples leaves runs of inactive
        // samples. At least one run lasts 1 s, and the eyes are never active for six samples in a
        // row.
        var runs = string.Concat(open.Select(b => b ? '1' : '0')).Split('1', StringSplitOptions.RemoveEmptyEntries);
        Assert.Contains(true, open);
        Assert.Contains(runs, r => r.Length >= 10);
        Assert.DoesNotContain("111111", string.Concat(open.Select(b => b ? '1' : '0')));
    }

    [Fact]
    public void Camera_sways_near_fifteen_degrees()
    {
        Act(0);
        var camera = GameObject.Find("camera").transform;
        Host.Wait(2);
        var r = camera.rotation;
        var tilt = Quaternion.Euler(15, 0, 0);
        // The angle between two rotations is 2·acos(|dot|). `Min` clamps rounding above 1 that
        // would make `Acos` return NaN. After 2 s the tilt is within 3 degrees of 15 about x, and
        // 0.5 s later it has moved.
        float dot = Math.Abs(r.x * tilt.x + r.y * tilt.y + r.z * tilt.z + r.w * tilt.w);
        Assert.InRange(2 * Math.Acos(Math.Min(dot, 1)) * 180 / Math.PI, 0, 3);
        Host.Wait(0.5f);
        Assert.NotEqual(r, camera.rotation);
    }

    [Fact]
    public void Timers_hide_destroy_and_return()
    {
        Novel(0, 0);
        Host.Wait(4.8f);
        // The hint shows at 4.8 s and is gone by 5.1 s.
        Assert.True(Shown("hint"));
        Host.Wait(0.3f);
        Assert.False(Shown("hint"));

        Act(0);
        Host.Wait(2.8f);
        Assert.True(Shown("fx_start"));
        Host.Wait(0.3f);
        // `fx_start` is destroyed, not hidden, so it is checked in `Engine.objects`.
        Assert.DoesNotContain(Engine.objects, o => o.name == "fx_start");

        Host.Load("FinScene");
        Host.Wait(4.8f);
        // The fin scene returns to the start scene between 4.8 s and 5.1 s.
        Assert.Equal("FinScene", Engine.scene);
        Host.Wait(0.3f);
        Assert.Equal("StartScene", Engine.scene);
    }

    [Fact]
    public void Score_snaps_the_spark_to_its_button()
    {
        Act(0);
        Click("btn_score");
        // A score click moves the spark to its button at world position (400, 300, 0).
        Assert.Equal(new Vector3(400, 300, 0), GameObject.Find("spark").transform.position);
    }
}
