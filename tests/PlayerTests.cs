/*
 * Checks player movement, crouching, jumping, ladder climbing and landing damage, plus the enemy's
 * patrol, by stepping a Level and reading velocity, position, animator flags, played sounds and
 * lives. Touch values go in through level.input and are read back through MyInput, while
 * Input.keys and Input.axes give keyboard state. Most tests start from Play.Ready and place the
 * player with Play.Put, so position decides whether the player is on the ground, in the air or on
 * a ladder.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void TouchControlsReadBackAndOneJumpPressReadsTrueOnce()
    {
        Level level = new Level();
        level.input.SetH(-1);
        level.input.SetV(0.5f);
        Assert.Equal(-1, MyInput.GetAxis("Horizontal"));
        Assert.Equal(0.5f, MyInput.GetAxis("Vertical"));
        Assert.Equal(0, MyInput.GetAxis("Jump"));
        // GetButtonDown reports a press once, then reads false until pressed again.
        level.input.SetButtonJump(true);
        Assert.True(MyInput.GetButtonDown("Jump"));
        Assert.False(MyInput.GetButtonDown("Jump"));
    }

    [Fact]
    public void OnTheGroundTheSpeedFollowsTheInputAndTheSpriteTurns()
    {
        Level level = Play.Ready();
        level.input.SetH(1);
        level.Step(1);
        // Ground speed is input times 10: 1 gives 10 and -0.5 gives -5. localScale.x flips to face
        // the motion.
        Assert.Equal(10, level.body.velocity.x);
        Assert.Equal(1, level.player.transform.localScale.x);
        level.input.SetH(-0.5f);
        level.Step(1);
        Assert.Equal(-5, level.body.velocity.x);
        Assert.Equal(-1, level.player.transform.localScale.x);
    }

    [Fact]
    public void CrouchingSlowsAndACeilingKeepsTheCrouch()
    {
        Level level = Play.Ready();
        Input.keys.Add(KeyCode.LeftControl);
        level.input.SetH(1);
        level.Step(1);
        // A crouch speed of 3.6 against 10 is 36 percent of full speed.
        Assert.Equal(3.6f, level.body.velocity.x, 3);

        // A ground-layer collider one unit overhead keeps the crouch and its slow speed after the
        // key is released, until the ceiling is destroyed.
        GameObject ceiling = new GameObject("ceiling") { layer = Level.GroundLayer };
        ceiling.AddComponent<Collider2D>().size = new Vector2(10, 1);
        ceiling.transform.position = level.player.transform.position + new Vector3(0, 1, 0);
        Input.keys.Clear();
        level.Step(1);
        Assert.True(level.player.GetComponent<Animator>().GetBool("Crouch"));
        Assert.Equal(3.6f, level.body.velocity.x, 3);

        Object.Destroy(ceiling);
        level.Step(1);
        Assert.Equal(10, level.body.velocity.x);
    }

    [Fact]
    public void InTheEditorTheKeyboardIsReadInstead()
    {
        Level level = Play.Ready();
        // In the editor the keyboard axis of -1 beats the touch value of +1, giving -10.
        Application.isEditor = true;
        level.input.SetH(1);
        Input.axes["Horizontal"] = -1;
        level.Step(1);
        Assert.Equal(-10, level.body.velocity.x);
    }

    [Fact]
    public void AJumpOnTheGroundPushesUpAndPlaysItsSound()
    {
        Level level = Play.Ready();
        level.input.SetButtonJump(true);
        level.Step(2);
        Assert.Equal(8, level.body.velocity.y, 3);
        Assert.Contains("snd_jump", AudioSource.played);
    }

    [Fact]
    public void InTheAirThereIsNoSteeringAndNoJump()
    {
        Level level = Play.Ready();
        // At height 5 the player is airborne, so sideways input and the jump leave velocity at
        // zero.
        Play.Put(level.player, 0, 5);
        level.input.SetH(1);
        level.input.SetButtonJump(true);
        level.Step(3);
        Assert.Equal(0, level.body.velocity.x);
        Assert.Equal(0, level.body.velocity.y);
        Assert.DoesNotContain("snd_jump", AudioSource.played);
    }

    [Fact]
    public void EnteringALadderGrabsItUpClimbsAndLeavingLetsGo()
    {
        Level level = Play.Ready();
        // Entering at x -4.3 snaps the player to -4 and makes the body kinematic. Five climbing
        // steps lift y from 0.5 to 1.5, which is 0.2 per step.
        Play.Put(level.player, -4.3f, 0.5f);
        level.Step(1);
        Assert.True(level.character.m_climb);
        Assert.True(level.body.isKinematic);
        Assert.Equal(-4, level.player.transform.position.x);

        level.input.SetV(1);
        level.Step(5);
        Assert.Equal(1.5f, level.player.transform.position.y, 3);

        level.input.SetV(0);
        Play.Put(level.player, 0, 0.5f);
        level.Step(1);
        Assert.False(level.character.m_climb);
        Assert.False(level.body.isKinematic);
    }

    [Fact]
    public void OnlyAJumpWithSidewaysInputLeavesTheLadder()
    {
        Level level = Play.Ready();
        Play.Put(level.player, -4, 3);
        level.Step(1);
        // A jump alone keeps the player on the ladder. With H set, the jump leaves it at 10 across
        // and 8 up.
        level.input.SetButtonJump(true);
        level.Step(2);
        Assert.True(level.body.isKinematic);
        Assert.DoesNotContain("snd_jump", AudioSource.played);

        level.input.SetH(1);
        level.input.SetButtonJump(true);
        level.Step(2);
        Assert.False(level.body.isKinematic);
        Assert.Equal(10, level.body.velocity.x);
        Assert.Equal(8, level.body.velocity.y, 3);
        Assert.Contains("snd_jump", AudioSource.played);
    }

    [Fact]
    public void DownInputStepsOntoALadderBelow()
    {
        Level level = Play.Ready();
        // Above the ladder, ladder_below is set, and holding down starts the climb within 20
        // steps.
        Play.Put(level.player, -4, 5.3f);
        level.Step(1);
        Assert.True(level.character.ladder_below);
        level.input.SetV(-1);
        level.StepUntil(() => level.character.m_climb, 20);
        Assert.True(level.character.m_climb);
        Assert.True(level.body.isKinematic);
        Assert.True(level.player.transform.position.y < 4.5f);
    }

    /// <summary>
    /// 15.5 costs a life, taking lives from 3 to 2, while exactly 15 does not, so only speeds above
    /// 15 kill.
    /// </summary>
    [Theory]
    [InlineData(15.5f, 2)]
    [InlineData(15f, 3)]
    public void OnlyLandingFasterThan15Kills(float speed, int lives)
    {
        Level level = Play.Ready();
        Play.Put(level.player, 0, 0.9f);
        level.Step(1);
        level.body.velocity = new Vector2(0, -speed);
        level.Step(2);
        Assert.Equal(lives, level.gameCore.lives);
    }

    [Fact]
    public void TheEnemyPatrolsAndATurnColliderReversesAndMirrorsIt()
    {
        Level level = new Level();
        float x = level.enemy.transform.position.x;
        level.Step(1);
        // The enemy patrols at 2 units per second.
        Assert.Equal(x + 2 * Time.deltaTime, level.enemy.transform.position.x, 4);

        // A turn collider sets the speed to -2 and localScale.x to -1, and the next step moves the
        // enemy left.
        level.StepUntil(() => level.enemy.GetComponent<Enemy>().v_speed.x < 0, 100);
        Assert.Equal(-2, level.enemy.GetComponent<Enemy>().v_speed.x);
        Assert.Equal(-1, level.enemy.transform.localScale.x);
        x = level.enemy.transform.position.x;
        level.Step(1);
        Assert.True(level.enemy.transform.position.x < x);
    }
}
