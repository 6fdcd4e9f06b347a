/*
 * Drives one scripted run through the Title, StageMenyu and MetalmanStage scenes. It steps frames,
 * presses keys, sets script fields and calls script methods, then prints Animator bools, fields
 * and audio state read back from the objects. Scenes.Layout is hooked to sceneLoaded first, so
 * each scene's objects are built when a later Engine.Step carries out the load. Every look-up by
 * name or tag therefore waits until after those steps.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for one scripted run, from the title to the clear result, printing a line a
/// step with the values that the scripts computed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.sceneLoaded += Scenes.Layout;
        SceneManager.LoadScene("Title");
        // The load happens at the start of the first frame, and that same frame runs the new
        // objects' Start; the second frame gives them an Update.
        Engine.Step(2);
        var title = GameObject.Find("Title");
        Engine.Tap(KeyCode.Space);
        Console.WriteLine($"Title: a key skips the intro, Skip = {title.GetComponent<Animator>().GetBool("Skip")}");
        title.GetComponent<IntroSkip>().StageSelect = true;
        Engine.Step();
        Console.WriteLine($"Title: the opening ends, DifficultSet shown = {GameObject.Find("DifficultSet") != null}, focus on {Engine.focused.name}");
        title.GetComponent<IntroSkip>().Nomal();
        Engine.Step(2);
        Console.WriteLine($"Nomal: scene {SceneManager.GetActiveScene().name}, focus on {Engine.focused.name}");

        var select = GameObject.Find("StageSelect");
        select.GetComponent<StageSelectButton>().MetalmanBottun();
        Engine.Step();
        Console.WriteLine($"MetalmanBottun: Select = {select.GetComponent<Animator>().GetBool("Select")}, EnemyTag = {select.GetComponent<StageSelectButton>().EnemyTag}");
        // 55 frames of 0.02 s each make 1.1 seconds of game time.
        Engine.Step(55);
        Console.WriteLine($"a second of the select sound later: Metal = {select.GetComponent<Animator>().GetBool("Metal")}");
        select.GetComponent<StageSelectButton>().transition = true;
        Engine.Step(2);
        Console.WriteLine($"transition: scene {SceneManager.GetActiveScene().name}");

        var player = GameObject.FindGameObjectWithTag("Player");
        var state = GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>();
        Engine.Press(KeyCode.RightArrow);
        Engine.Step();
        Console.WriteLine($"right arrow: player velocity {player.GetComponent<Rigidbody>().velocity}");
        // x 31 is just past the Check object that Scenes puts at 30. The x 52 below is 12 past the
        // door at 40 and 8 short of the boss at 60.
        player.transform.position = new Vector3(31, 0);
        Engine.Step();
        Console.WriteLine($"past the checkpoint: BossPoint = {state.BossPoint}");
        player.transform.position = new Vector3(52, 0);
        Engine.Step();
        Engine.Release(KeyCode.RightArrow);
        var boss = GameObject.Find("Metalman");
        var music = player.GetComponent<ActionAudio>();
        Console.WriteLine($"near the boss: Start = {boss.GetComponent<Animator>().GetBool("Start")}, boss music playing = {music.bossSound.isPlaying}");

        // F stays held through the whole loop, but its down state lasts only the first frame,
        // since each Step clears it.
        Engine.Press(KeyCode.F);
        int shots = 0;
        // Each pass steps a frame and, if an active Baster-tagged object exists, reports a hit on
        // the boss and steps again. The inactive template is never found by tag. The loop ends
        // only once the boss's Animator has Delete set.
        while (!boss.GetComponent<Animator>().GetBool("Delete"))
        {
            Engine.Step();
            var shot = GameObject.FindGameObjectWithTag("Baster");
            if (shot == null) continue;
            boss.SendMessage("OnCollisionEnter", new Collision(shot));
            shots++;
            Engine.Step();
        }
        Engine.Release(KeyCode.F);
        Console.WriteLine($"{shots} shots hit the boss: Delete = true, dead jingle playing = {music.deadSound.isPlaying}, shots alive = {player.GetComponent<PlayerAction>().shotInterval}");
        boss.SendMessage("Clear");
        Engine.Step();
        var canvas = GameObject.FindGameObjectWithTag("Canvas");
        Console.WriteLine($"Clear event: clear result shown = {canvas.GetComponent<Animator>().GetBool("Clear")}, clear jingle playing = {music.clearSound.isPlaying}");
        canvas.GetComponent<Result>().ExitGame();
        Console.WriteLine($"ExitGame: run ended = {Engine.quit}");
    }
}
