/*
 * Runs the stage loop. On each rendered frame GameLoop acts on a status (Start, Gaming, Fall,
 * Clear or GameOver), and substatus counts the frames spent in that status. StartStage builds the
 * enemies from the stage table. Start places the paddle and ball. Gaming updates the models,
 * resolves collisions in Check and then applies the removals queued during that pass. A lost ball
 * goes through Fall, back to Start or on to GameOver. Killing every counted enemy goes through
 * Clear, to the next stage or to the final result screen. Models reach this screen through the
 * static Instance and queue their own removal in the *2Del lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using YukkuriAttack02.Model.Characters;
using YukkuriAttack02.Sprite.Characters;
using GameHelper;

namespace YukkuriAttack02
{
    public partial class GameScreen
    {
        private enum Status
        {
            Start,
            Gaming,
            GameOver,
            Fall,
            Clear,
        }

        public enum SETYPE
        { 
            Yukkuridekinai,
            Yukkuridekinai2,
            Mushamusha,
            Mushamusha2,
            Siawase,
            Siawase2,
        }
        private ulong frame = 0;
        /// <summary>
        /// Set in the constructor. Models call GameScreen.Instance to add sprites or queue
        /// removals, so they reach the most recently built screen.
        /// </summary>
        private static GameScreen instance;
        public static GameScreen Instance { get { return instance; } }
        private Status status;
        /// <summary>
        /// Frames spent in the current status. Every ToBe method resets it to 0, so the work a
        /// status does on its first frame runs once per entry.
        /// </summary>
        private int substatus;

        public Point ClickPoint;
        public bool Clicked = false;

        public int score = 0;
        /// <summary>
        /// Stage-clear bonus. It is set to 300 per counted enemy when a stage is built, lowered by
        /// 100 on each paddle contact, and never goes below 0.
        /// </summary>
        private int Bonus;       
        /// <summary>
        /// Enemies left before the stage clears. StartStage increments it for each recognised
        /// enemy, and Check decrements it on each kill.
        /// </summary>
        private int NumForKill;
        private System.Random random = new System.Random();

        /// <summary>
        /// Spare balls. Each fall decrements it, and the game ends only once it drops below 0: from
        /// 3 it goes 2, 1, 0, then -1, so the fourth lost ball ends the game.
        /// </summary>
        private int numofballs = 3;
        /// <summary>
        /// Counts from 1; StartStage reads Stagedatas[Stage - 1].
        /// </summary>
        private int Stage = 1;

        private Kimemaru kimemaru = null;
        private Model.Characters.Ball ball = null;

        public static KeyHandler keyHandler;

        public GameScreen(FrameworkElement parent)
        {
            InitializeComponent();
            keyHandler = new KeyHandler(parent);
            // Hooks GameLoop to once per rendered frame; it stays hooked until an end-of-game
            // branch unsubscribes it.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            instance = this;
            // Lays 176 foreground tiles 39 units apart, covering X = 0 to 6825, at Height + 1 just
            // below the bottom edge.
            for (int i=0; i < 176; i++)
            {
                Model.Foreground01 b0 = new Model.Foreground01();
                b0.position.Y = Height + 1;
                b0.position.X = 39 * i;
                InstancesForeground.Add(b0);
                Sprite.Foreground01 b = new Sprite.Foreground01(b0);
                AddForeground(b);
            }
            // Builds stage 1 and enters Start. The ball and paddle are created on the first Start
            // frame, not here.
            StartStage();
        }

        /// <summary>
        /// Creates the paddle at the bottom centre and the ball 100 below the middle with heading
        /// PI/2, each with its sprite, then shows the stage caption storyboard.
        /// </summary>
        private void InitializeBall()
        {
            kimemaru = new Kimemaru();
            kimemaru.position.X = Width / 2;
            kimemaru.position.Y = Height - 20;
            // ClickPoint is reset to the paddle's own position each time a ball is set up.
            ClickPoint = kimemaru.position;
            KimeMaru g = new KimeMaru(kimemaru);
            AddCharacter(g);

            ball = new Model.Characters.Ball();
            ball.position.X = Width / 2;
            ball.position.Y = Height / 2 + 100;
            ball.radian = Math.PI / 2;
            ball.speed = 5;
            Sprite.Characters.Ball h = new Sprite.Characters.Ball(ball);
            AddCharacter(h);
            StageTextBlock.Text = string.Format("Stage {0}", Stage);
            StartStoryBoard.Begin();
        }

        /// <summary>
        /// Removes the ball and paddle sprites and drops both models. Calling it again does
        /// nothing, because each part is skipped once it is null.
        /// </summary>
        private void UnInitializeBall()
        {
            if (ball != null)
            {
                RemoveCharacter(ball.usercontrol);
                ball = null;
            }
            if (kimemaru != null)
            {
                RemoveCharacter(kimemaru.usercontrol);
                kimemaru = null;
            }
        }

        private void StartStage()
        {
            // Spawns the enemies listed for the current stage. A type outside the five handled
            // cases produces no model and is skipped.
            Def.StageData data = Def.StageData.Stagedatas[Stage - 1];
            foreach (Def.Data d in data.data)
            { 
                Yukkuri y = null;
                UserControl EnemyUC = null;
                // This switch builds the model and counts it toward NumForKill. The second switch
                // builds the matching sprite and has to cast y back to its concrete type.
                switch (d.type)
                {
                    case YukkuriType.reimu:
                        y = new Model.Characters.Reimu();
                        NumForKill++;
                        break;
                    case YukkuriType.suireimu:
                        y = new Model.Characters.SuiReimu();
                        NumForKill++;
                        break;
                    case YukkuriType.marisa:
                        y = new Model.Characters.Marisa();
                        NumForKill++;
                        break;
                    case YukkuriType.dosmarisa:
                        y = new Model.Characters.DosMarisa();
                        NumForKill++;
                        break;
                    case YukkuriType.matsuba:
                        y = new Model.Characters.Matsuba();
                        NumForKill++;
                        break;
                }
                if (y != null)
                { 
                    y.position.X = d.x;
                    y.position.Y = d.y;
                    InstancesYukkuri.Add(y);
                    switch (d.type)
                    {
                        case YukkuriType.reimu:
                            EnemyUC = new Sprite.Characters.Reimu((Model.Characters.Reimu)y);
                            break;
                        case YukkuriType.suireimu:
                            EnemyUC = new Sprite.Characters.SuiReimu((Model.Characters.SuiReimu)y);
                            break;
                        case YukkuriType.marisa:
                            EnemyUC = new Sprite.Characters.Marisa((Model.Characters.Marisa)y);
                            break;
                        case YukkuriType.dosmarisa:
                            EnemyUC = new Sprite.Characters.DosMarisa((Model.Characters.DosMarisa)y);
                            break;
                        case YukkuriType.matsuba:
                            EnemyUC = new Sprite.Characters.Matsuba((Model.Characters.Matsuba)y);
                            break;
                    }
                    AddCharacter(EnemyUC);
                }
            }
            // Worked example: 8 enemies give 8 * 3 * 100 = 2400 bonus points.
            Bonus = NumForKill * 3 * 100;
            ToBeStart();
        }

        private void ToBeStart()
        {
            substatus = 0;
            status = Status.Start;
        }

        private void ToBeGaming()
        {
            substatus = 0;
            status = Status.Gaming;
        }

        private void ToBeGameOver()
        {
            substatus = 0;
            status = Status.GameOver;
        }
        private void ToBeClear()
        {
            substatus = 0;
            status = Status.Clear;
        }

        private void ToBeFall()
        {
            substatus = 0;
            status = Status.Fall;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            GameLoop();
        }
        /// <summary>
        /// Advances each live model by one frame. Removals are only queued, so these foreach loops
        /// never see their list change while they run.
        /// </summary>
        private void Update()
        { 
            if (kimemaru != null)
            {
                kimemaru.Update();
            }
            if (ball != null)
            { 
                ball.Update();
            }
            foreach (Yukkuri yk in InstancesYukkuri)
            { 
                yk.Update();
            }
            foreach (Model.Effect.Effect ef in InstancesEffect)
            { 
                ef.Update();
            }
        }

        /// <summary>
        /// Resolves collisions after Update in this order: ball against each enemy, heading wrap,
        /// paddle bounce, side and top walls, then the bottom edge.
        /// </summary>
        private void Check()
        {
            foreach (Yukkuri yk in InstancesYukkuri)
            {
                bool ishit = GameHelper.Collisions.CollisionHelper.IsHit(yk.collision, ball.collision);
                if (ishit)
                {
                    // GetDamage returns true only when the hit kills the enemy. A surviving enemy
                    // still deflects the ball below.
                    ishit = yk.GetDamage();
                    if (ishit)
                    { 
                        score += yk.Score;
                        if(yk is Model.Characters.SuiReimu || yk is Model.Characters.Reimu)
                        {
                            Play(SETYPE.Yukkuridekinai);
                        }
                        else
                        {
                            Play(SETYPE.Yukkuridekinai2);
                        }
                        NumForKill--;
                        // Clearing the stage returns at once, so the remaining enemies and the
                        // paddle are not checked on this frame.
                        if (NumForKill == 0)
                        { 
                            ToBeClear();
                            return;
                        }
                    }
                    // Turns the ball by comparing its heading with the angle from the ball to the
                    // enemy's centre. A heading exactly toward the enemy reverses; a smaller
                    // heading turns +90 degrees; a larger one turns -90 degrees.
                    if(ball.radian == Math.Atan2(yk.position.Y - ball.position.Y, yk.position.X - ball.position.X))
                    { 
                        ball.radian += Math.PI;
                    }
                    else if(ball.radian < Math.Atan2(yk.position.Y - ball.position.Y, yk.position.X - ball.position.X))
                    { 
                        ball.radian +=  Math.PI / 2.0;
                    }
                    else
                    { 
                        ball.radian -= Math.PI / 2.0;
                    }
                    
                    // Keeps the ball off near-horizontal paths: a heading within 2 degrees of 0
                    // becomes 2 degrees, and one within 2 degrees of 180 becomes 178 degrees.
                    if (-2 * (Math.PI / 180) < ball.radian && ball.radian < 2 * (Math.PI / 180))
                    {
                        ball.radian = 2 * (Math.PI / 180);
                    }
                    else if(178 * (Math.PI / 180) < ball.radian && ball.radian < 182 * (Math.PI / 180))
                    {
                        ball.radian = 178 * (Math.PI / 180);
                    }
                }
            }
            if (ball != null && kimemaru != null)    
            {
                // Wraps the heading once into 0..2*PI, the range the paddle test below depends on.
                if (ball.radian >= 2 * Math.PI)
                {
                    ball.radian -= 2 * Math.PI;
                }
                if( ball.radian < 0)
                {
                    ball.radian += 2 * Math.PI;
                }

                bool ishit = GameHelper.Collisions.CollisionHelper.IsHit(kimemaru.collision, ball.collision);
                if (ishit)
                {
                    // Every paddle contact costs 100 bonus points, whatever the ball's heading.
                    Bonus -= 100;
                    if (Bonus < 0) Bonus = 0;
                    // Bounces only for headings strictly between 0 and PI. A rebound from above
                    // the paddle centre gets a heading between PI and 2*PI, so it is not bounced
                    // again while it still overlaps the paddle.
                    if (ball.radian > 0 && ball.radian < Math.PI)
                    {
                        if (ball.radian == Math.Atan2(kimemaru.position.Y - ball.position.Y, kimemaru.position.X - ball.position.X))
                        {
                            ball.radian += Math.PI;
                        }
                        else if (ball.radian < Math.Atan2(kimemaru.position.Y - ball.position.Y, kimemaru.position.X - ball.position.X))
                        {
                            // Sends the ball away from the paddle centre, as a heading in 0..2*PI; the
                            // clamp keeps the rebound at least 15 degrees above horizontal.
                            ball.radian = Math.Atan2(ball.position.Y - kimemaru.position.Y, ball.position.X - kimemaru.position.X);
                            if (ball.radian < 0) ball.radian += 2 * Math.PI;
                            if (ball.radian > 11 * Math.PI / 6 + 15 * Math.PI / 180) ball.radian = 11 * Math.PI / 6 + 15 * Math.PI / 180;
                        }
                        else
                        {
                            // Worked example: a ball up and to the left of the centre, where Atan2
                            // gives -170 degrees, becomes 190 degrees and is then raised to the
                            // 195-degree limit.
                            ball.radian = Math.Atan2(ball.position.Y - kimemaru.position.Y, ball.position.X - kimemaru.position.X);
                            if (ball.radian < 0) ball.radian += 2 * Math.PI;
                            if (ball.radian < 7 * Math.PI / 6 - 15 * Math.PI / 180) ball.radian = 7 * Math.PI / 6 - 15 * Math.PI / 180;
                        }

                    }
                }
                // Side walls mirror the horizontal part of the heading (PI - a), and the top wall
                // negates it. The result can fall outside 0..2*PI until the next frame's wrap.
                if (ball.position.X < 0)
                {
                    ball.position.X = 0;
                    ball.radian = Math.PI - ball.radian;
                }
                else if (ball.position.X > Width)
                {
                    ball.position.X = Width;
                    ball.radian = Math.PI - ball.radian;
                }
                if (ball.position.Y < 0)
                {
                    ball.position.Y = 0;
                    ball.radian = -ball.radian;
                }
                // The ball counts as lost only 20 units below the bottom edge. Fall removes it on
                // its first frame.
                if (ball.position.Y > Height + 20)
                {
                    numofballs--;
                    ToBeFall();
                }
                
            }
        }

        private void GameLoop()
        {
            if (status == Status.Gaming)
            {
                Update();
                Check();
                RemoveObjects();
            }
            else if (status == Status.GameOver)
            {
                // Unsubscribing first stops further frames, so this branch runs only once before
                // navigating away.
                CompositionTarget.Rendering -= CompositionTarget_Rendering;
                PageSwitcher Parent = this.Parent as PageSwitcher;
                GameOver gameover = new GameOver(Parent);
                gameover.Score = score;
                uint newscore = Convert.ToUInt32(score);
                // The stored high score uses the same thousands-separated N0 invariant format
                // written below, so it is parsed with AllowThousands; for example, "12,300" reads
                // as 12300.
                uint oldscore = UInt32.Parse(HighScore._highestScore,System.Globalization.NumberStyles.AllowThousands,System.Globalization.CultureInfo.InvariantCulture);
                if (newscore > oldscore)
                { 
                    HighScore._highestScore = score.ToString("N0",System.Globalization.CultureInfo.InvariantCulture);
                    HighScore.WriteOutHighScore();
                    gameover.IsNewHighScore = true;
                }
                Parent.Navigate(gameover);
            }
            else if (status == Status.Start)
            {
                // The first Start frame creates the ball and paddle, and play begins 60 frames
                // later.
                if(substatus == 0)
                {
                    InitializeBall();
                }
                substatus++;
                if (substatus == 60)
                {
                    ToBeGaming();
                }
            }

            else if (status == Status.Fall)
            {
                if (substatus == 0)
                {
                    UnInitializeBall();
                }
                substatus++;
                // After 30 frames it ends the game if no spare ball was left, otherwise it sets up
                // a new ball through Start.
                if (substatus == 30)
                {
                    if (numofballs < 0) ToBeGameOver();
                    else ToBeStart();
                }
            }

            else if (status == Status.Clear)
            { 
                if (substatus == 0)
                {
                    // The bonus is shown and added once, on the first Clear frame.
                    BonusGetTextBlock.Text = string.Format("You got a bonus {0} !!", Bonus);
                    score += Bonus;
                    UnInitializeBall();
                    ClearStoryboard.Begin();
                }
                substatus++;
                if (substatus == 60)
                {
                    Stage++;
                    // Past the last stage-table entry, it shows the all-clear result screen, with
                    // the same high-score update as GameOver.
                    if (Stage > Def.StageData.Stagedatas.Count)
                    {
                        CompositionTarget.Rendering -= CompositionTarget_Rendering;
                        PageSwitcher Parent = this.Parent as PageSwitcher;
                        GameOver gameover = new GameOver(Parent);
                        gameover.IsAllClear = true;
                        gameover.Score = score;
                        uint newscore = Convert.ToUInt32(score);
                        uint oldscore = UInt32.Parse(HighScore._highestScore, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
                        if (newscore > oldscore)
                        {
                            HighScore._highestScore = score.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
                            HighScore.WriteOutHighScore();
                            gameover.IsNewHighScore = true;
                        }
                        Parent.Navigate(gameover);
                    }
                    else
                    {
                        // NumForKill is 0 here, so StartStage counts the next stage's enemies from
                        // zero.
                        StartStage();
                    }
                     
                }
            }
            // The score and ball counters are refreshed on every frame, whatever the status.
            ScoreText.Text = score.ToString("N0",System.Globalization.CultureInfo.InvariantCulture);
            BallText.Text = numofballs.ToString();
        }
        #region

        public List<Model.ForeGround> InstancesForeground = new List<Model.ForeGround>();

        public void AddForeground(UserControl usercontrol)
        {
            ForegroundCanvas.Children.Add(usercontrol);
        }
        #endregion
        #region
        /// <summary>
        /// Live enemies. Enemies killed during a frame are added to InstancesYukkuri2Del and taken
        /// out in RemoveObjects.
        /// </summary>
        public List<Yukkuri> InstancesYukkuri = new List<Yukkuri>();
        public List<Yukkuri> InstancesYukkuri2Del = new List<Yukkuri>();

        public void AddCharacter(UserControl usercontrol)
        {
            CharactersCanvas.Children.Add(usercontrol);
        }
        public void RemoveCharacter(UserControl usercontrol)
        {
            CharactersCanvas.Children.Remove(usercontrol);
        }
        #endregion
        #region
        /// <summary>
        /// Live effects, with the same deferred removal through InstancesEffect2Del.
        /// </summary>
        public List<Model.Effect.Effect> InstancesEffect = new List<Model.Effect.Effect>();
        public List<Model.Effect.Effect> InstancesEffect2Del = new List<Model.Effect.Effect>();
        public void AddEffect(UserControl usercontrol)
        {
            EffectCanvas.Children.Add(usercontrol);
        }
        public void RemoveEffect(UserControl usercontrol)
        {
            EffectCanvas.Children.Remove(usercontrol);
        }
        #endregion
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stores the click position relative to this screen and raises Clicked; this handler
            // does nothing else with them.
            ClickPoint = e.GetPosition(this);
            Clicked = true;
        }
        /// <summary>
        /// Applies the queued removals after Update and Check have finished, since removing from a
        /// List inside its own foreach would throw.
        /// </summary>
        private void RemoveObjects()
        {
            foreach (Yukkuri y in InstancesYukkuri2Del)
            {
                GameScreen.Instance.RemoveCharacter(y.usercontrol);
                InstancesYukkuri.Remove(y);
            }
            foreach (Model.Effect.Effect e in InstancesEffect2Del)
            {
                GameScreen.Instance.RemoveEffect(e.usercontrol);
                InstancesEffect.Remove(e);
            }
        }

        private System.IO.Stream SoundYukkuridekinai;
        private System.IO.Stream SoundMushamusha;
        private System.IO.Stream SoundSiawase;

        private System.IO.Stream SoundYukkuridekinai2;
        private System.IO.Stream SoundMushamusha2;
        private System.IO.Stream SoundSiawase2;

        /// <summary>
        /// Loads the six clips from embedded resources when the control loads, and Play reads from
        /// these streams.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            System.Reflection.Assembly asm = this.GetType().Assembly;
            SoundYukkuridekinai = asm.GetManifestResourceStream("YukkuriAttack02.SE.yukkuridekinaiyo.mp3");
            SoundMushamusha = asm.GetManifestResourceStream("YukkuriAttack02.SE.mushamusha.mp3");
            SoundSiawase = asm.GetManifestResourceStream("YukkuriAttack02.SE.siawase.mp3");

            SoundYukkuridekinai2 = asm.GetManifestResourceStream("YukkuriAttack02.SE.yukkuridekinaiyo2.mp3");
            SoundMushamusha2 = asm.GetManifestResourceStream("YukkuriAttack02.SE.mushamusha2.mp3");
            SoundSiawase2 = asm.GetManifestResourceStream("YukkuriAttack02.SE.siawase2.mp3");
        }

        public void Play(SETYPE type)
        {
            System.IO.Stream mp3 = null;
            switch (type)
            {
                case SETYPE.Mushamusha:
                    mp3 = SoundMushamusha;
                    break;
                case SETYPE.Yukkuridekinai:
                    mp3 = SoundYukkuridekinai;
                    break;
                case SETYPE.Siawase:
                    mp3 = SoundSiawase;
                    break;
                case SETYPE.Mushamusha2:
                    mp3 = SoundMushamusha2;
                    break;
                case SETYPE.Yukkuridekinai2:
                    mp3 = SoundYukkuridekinai2;
                    break;
                case SETYPE.Siawase2:
                    mp3 = SoundSiawase2;
                    break;
                default:
                    break;
            }
            System.Windows.Controls.MediaElement me = new System.Windows.Controls.MediaElement();
            me.Volume = 0.3;
            // Each playback reads its own copy of the clip, so a sound can play again, or over itself.
            System.IO.MemoryStream clip = new System.IO.MemoryStream();
            // Rewinds the shared resource stream, since the previous copy left it at the end.
            mp3.Position = 0;
            mp3.CopyTo(clip);
            clip.Position = 0;
            me.SetSource(clip);
            me.MediaEnded += new System.Windows.RoutedEventHandler(me_MediaEnded);
            // The element has to be in the tree to play. The MediaEnded and MediaFailed handlers
            // take it out again, so finished players do not pile up.
            LayoutRoot.Children.Add(me);
            me.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(me_MediaFailed);
            me.Play();
        }

        private void me_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            LayoutRoot.Children.Remove(sender as System.Windows.Controls.MediaElement);
        }

        private void me_MediaEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.MediaElement me = sender as System.Windows.Controls.MediaElement;
            LayoutRoot.Children.Remove(me);
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
        }




    }
}
