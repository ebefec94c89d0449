/*
 * Builds each scene from code instead of scene files. Register maps scene names to builder
 * methods, which Engine.Frame runs after clearing the object list when a load is pending; every
 * GameObject made here adds itself to that list. Each builder creates objects through the helpers
 * at the bottom, fills the fields of the game's components and wires buttons to their methods. The
 * object names and parent paths chosen here are what Host matches in click commands.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

// The game's scenes, built in code as ../shared/game.md lists them, in place of Unity's scene files.
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["StartScene"] = StartScene;
        Engine.scenes["NovelScene"] = NovelScene;
        // ActScene and GameScene share one builder, so loading either yields the same objects,
        // while Engine.scene keeps the name that was loaded.
        Engine.scenes["ActScene"] = Engine.scenes["GameScene"] = ActScene;
        Engine.scenes["FinScene"] = FinScene;
    }

    static void StartScene()
    {
        var sounds = Sounds();
        var bgm = Add<my_bgm>("bgm");
        bgm.bgm_s = new[] { Named<AudioClip>("bgm_title"), Named<AudioClip>("bgm_game") };
        var title = Add<Text>("title");
        title.text = "Games graphics and media";
        var auto_msg = title.gameObject.AddComponent<my_auto_msg>();
        auto_msg.tgt_txt = title;
        auto_msg.time_show = 2;
        // The arguments are, in order, typ_action 3, tgt_x 1.2, tgt_y 1.2, move_time 1 and
        // flg_auto_start true.
        Act("logo", 3, 1.2f, 1.2f, 1, true);
        var loading = Add<Text>("loading");
        loading.text = "Loading...";
        // It starts inactive, so Screen leaves it out until something activates it; starter keeps
        // it through obj_eff_loading.
        loading.gameObject.SetActive(false);
        var start = Obj("start");
        var starter = start.AddComponent<my_start>();
        starter.obj_eff_loading = loading.gameObject;
        starter.tgt_my_sounds = sounds;
        var reset = start.AddComponent<my_reset>();
        var scene = start.AddComponent<my_scene>();
        Score();
        var btn_start = Btn("btn_start", starter.click_start);
        Btn("btn_chapter_3", () => starter.do_next_novel(2));
        var btn_extra = Btn("btn_extra", scene.call_do_gamescene);
        btn_extra.gameObject.AddComponent<my_chk_score>().tgt_btn = btn_extra;
        Btn("btn_reset", reset.click_reset);
        Btn("btn_bgm", () => bgm.call_chg_bgm(1));
        Btn("btn_mute", sounds.call_sound_off_all);
        // Only tgt_btn_R is set in this scene, pointing at btn_start; the other keyboard targets
        // stay unset.
        Add<my_keyboad>("keyboard").tgt_btn_R = btn_start;
    }

    static void NovelScene()
    {
        Sounds();
        var novel = Add<my_novel>("novel");
        novel.obj_eff_novel_s = Enumerable.Range(0, 3).Select(i => Add<Image>("novel_bg_" + i).gameObject).ToArray();
        novel.tgt_txt_waku = Add<Image>("waku").gameObject;
        // The talk text is a child of waku, so deactivating waku also takes the text off the
        // screen.
        novel.txt_talk = Add<Text>("talk", novel.tgt_txt_waku);
        novel.obj_eff_sel = Obj("sel", null, false);
        // Both choice buttons are children of sel, which is created inactive, so Host reports them
        // as hidden until sel is activated.
        Btn("btn_sel_0", () => novel.click_sel(0), novel.obj_eff_sel);
        Btn("btn_sel_1", () => novel.click_sel(1), novel.obj_eff_sel);
        // These arrays and the texts below each have three entries, the same count as the novel_bg
        // objects.
        novel.typ_fin_mode_s = new[] { 0, 2, 1 };
        novel.next_scene_name_s = new[] { "", "", "FinScene" };
        novel.tgt_txtdata_talk_s = Enumerable.Range(0, 3).Select(i => Asset("novel_" + i)).ToArray();
        var btn_next = Btn("btn_next", novel.click_talk_next);
        var btn_back = Btn("btn_back", novel.click_back);
        Btn("btn_fin", () => novel.click_fin(false));
        Btn("btn_restart", () => novel.click_fin(true));
        var hint = Add<Text>("hint");
        hint.text = "Click to read on";
        hint.gameObject.AddComponent<my_auto>().tgt_auto_hide = hint.gameObject;
        var keyboard = Add<my_keyboad>("keyboard");
        keyboard.tgt_btn_R = btn_next;
        keyboard.tgt_btn_esc = btn_back;
    }

    static void ActScene()
    {
        var game = Add<my_game>("game");
        var scene = game.tgt_my_scene = game.gameObject.AddComponent<my_scene>();
        var sounds = Sounds();
        game.tgt_video_player = Add<VideoPlayer>("screen");
        game.tgt_vide_s = Named<VideoClip>("video_", 0, 8);
        game.tgt_video_player.clip = game.tgt_vide_s[0];
        var screen_ani = game.tgt_video_player.gameObject.AddComponent<Animator>();
        var voice = game.tgt_my_voice = Voice("voice", Named<AudioClip>("voice_", 0, 8));
        var bgm = Voice("bgm", new[] { Named<AudioClip>("bgm_act") });
        bgm.flg_auto_start = bgm.flg_loop = true;
        game.tgt_click = Audio("click", "se_click");
        game.tgt_sound_s = Enumerable.Range(0, 8).Select(i => Audio("sound_" + i, "ambient_" + i, true).gameObject).ToArray();
        var ui = game.tgt_btn_s = Obj("ui");
        game.btn_video_s = Enumerable.Range(0, 8).Select(i =>
        {
            // Each lambda captures its own i from Select, so btn_video_3 calls do_chg_video(3);
            // the buttons sit 100 apart at y -300, which puts btn_video_3 at (300, -300, 0).
            var btn = Btn("btn_video_" + i, () => game.do_chg_video(i), ui);
            btn.transform.localPosition = new Vector3(100 * i, -300, 0);
            return btn.gameObject;
        }).ToArray();
        var btn_prev = Btn("btn_prev", () => game.call_nextprev_video(-1), ui);
        var btn_next = Btn("btn_next", () => game.call_nextprev_video(1), ui);
        Btn("btn_fin", game.call_fin_novel, ui);
        Btn("btn_hide", () => game.click_ui_show(false), ui);
        Btn("btn_show", () => game.click_ui_show(true));
        Btn("btn_chara", game.click_chara);
        var btn_back = Btn("btn_back", scene.call_do_startscene);
        Btn("btn_end", () => scene.call_do_scene_xx("FinScene"));
        game.tgt_point = Obj("point");
        // ui sits at the origin and point has no parent, so point starts at (0, -300, 0), over
        // btn_video_0.
        game.tgt_point.transform.position = game.btn_video_s[0].transform.position;

        var chara = game.tgt_chara = Obj("chara");
        var chara_ani = chara.AddComponent<Animator>();
        chara_ani.SetFloat("speed", 1);
        var ani = chara.AddComponent<my_ani>();
        ani.tgt_stt = 1;
        ani.tgt_speed = 1;
        // eyes is created inactive as a child of chara and handed to my_mabataki.
        chara.AddComponent<my_mabataki>().eff_face_mabataki = Obj("eyes", chara, false);
        var camera = Add<Camera>("camera");
        var cam_bure = camera.gameObject.AddComponent<my_cam_bure>();
        cam_bure.Target = chara.transform;
        cam_bure.Camera = camera;

        var lv = game.tgt_my_lv = Add<my_lv>("lv");
        lv.eff_faceXX = Add<Image>("face_icon");
        // Named with first 1 and count 3 gives face_1, face_2 and face_3.
        lv.eff_face_s = Named<Sprite>("face_", 1, 3);
        lv.tgt_chara_ani = chara_ani;
        lv.tgt_ani_v = screen_ani;
        lv.tgt_bgm = bgm.audioSource;
        var heart = Act("heart", 1, 5, 5, 0.3f, true);
        lv.obj_p_heart = heart.gameObject;
        lv.obj_p_toiki = Act("toiki", 4, 0, 20, 1, true).gameObject;
        lv.tgt_my_sounds = sounds;

        var talk = game.tgt_my_talk = Add<my_talk>("talk");
        // Eight entries come from four files: talk_0 once, talk_1 and talk_2 three times each, and
        // talk_3 once. Each entry reads its file again as a separate TextAsset.
        talk.tgt_txtdata_talk_s = new[] { 0, 1, 1, 1, 2, 2, 2, 3 }.Select(i => Asset("talk_" + i)).ToArray();
        talk.obj_waku = Add<Image>("talk_waku");
        talk.txt_talk = Add<Text>("talk_text", talk.obj_waku.gameObject);

        var score = Score();
        var spark = Act("spark", 2, 0, 0, 0.3f, false);
        var btn_score = Btn("btn_score", score.do_add_score);
        // btn_score has no parent, so this sets its local position too.
        btn_score.transform.position = new Vector3(400, 300, 0);
        var same_pos = btn_score.gameObject.AddComponent<my_same_pos>();
        same_pos.tgt_obj = spark.gameObject;
        // On a click the listeners run in the order they were added: score.do_add_score first,
        // then same_pos.do_action, then spark.do_action.
        btn_score.onClick.AddListener(same_pos.do_action);
        btn_score.onClick.AddListener(spark.do_action);
        Btn("btn_voice", () => voice.call_voice_oneshot(0));
        Btn("btn_voice_off", voice.call_voice_off);
        Btn("btn_heart_stop", heart.do_action_off);
        Btn("btn_heart_go", heart.do_action_on);
        Add<my_des>("fx_start").tgt_des_time = 3;
        var keyboard = Add<my_keyboad>("keyboard");
        keyboard.tgt_btn_L = btn_prev;
        keyboard.tgt_btn_R = btn_next;
        keyboard.tgt_btn_esc = btn_back;
    }

    static void FinScene()
    {
        var fin = Add<Text>("fin");
        fin.text = "Fin";
        var fin_scene = fin.gameObject.AddComponent<my_FinScene>();
        fin_scene.tgt_scene = "StartScene";
        fin_scene.tgt_time = 5;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // A null parent leaves the object at the root; an inactive parent hides all its children
        // through activeInHierarchy.
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Button Btn(string name, UnityAction call, GameObject parent = null)
    {
        var btn = Add<Button>(name, parent);
        btn.onClick.AddListener(call);
        return btn;
    }

    /// <summary>
    /// Assets made here carry only a name, which is all Screen prints for clips and sprites.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
    static T[] Named<T>(string prefix, int first, int count) where T : UnityEngine.Object, new() =>
        Enumerable.Range(first, count).Select(i => Named<T>(prefix + i)).ToArray();

    /// <summary>
    /// Texts are read from Assets/Texts beside the running program when the scene is built; a
    /// missing file throws there and stops the build.
    /// </summary>
    public static TextAsset Asset(string name) =>
        new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Texts", name + ".txt"))) { name = name };

    static AudioSource Audio(string name, string clip, bool loop = false)
    {
        var audio = Add<AudioSource>(name);
        audio.clip = Named<AudioClip>(clip);
        audio.loop = loop;
        return audio;
    }

    static my_sounds Sounds()
    {
        // The shared sound object holds a single AudioSource with the se_click clip, and
        // audioSource_s lists just that one source.
        var sounds = Audio("my_sounds", "se_click").gameObject.AddComponent<my_sounds>();
        sounds.audioSource_s = new[] { sounds.GetComponent<AudioSource>() };
        return sounds;
    }

    static my_voice Voice(string name, AudioClip[] clips)
    {
        var obj = Obj(name);
        var voice = obj.AddComponent<my_voice>();
        // The source gets no clip here; only voice_s holds the clips.
        voice.audioSource = obj.AddComponent<AudioSource>();
        voice.voice_s = clips;
        return voice;
    }

    static my_score Score()
    {
        var text = Add<Text>("score");
        var score = text.gameObject.AddComponent<my_score>();
        score.txt_score = text;
        // Both scenes that show a score set tgt_idx to 1.
        score.tgt_idx = 1;
        return score;
    }

    static my_act Act(string name, int typ_action, float tgt_x, float tgt_y, float move_time, bool flg_auto_start)
    {
        var act = Add<my_act>(name);
        act.typ_action = typ_action;
        act.tgt_x = tgt_x;
        act.tgt_y = tgt_y;
        act.move_time = move_time;
        act.flg_auto_start = flg_auto_start;
        return act;
    }
}
