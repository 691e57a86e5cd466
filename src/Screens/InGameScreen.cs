/*
 * Runs the main play screen. Restart builds the control-point graph first, then the creep routes
 * that index into it, then the towers and barracks that receive those routes, and finally the map,
 * player, shop and camera. Rush selects a smaller setup of eight barracks on one route. Each
 * Update resolves every projectile against creeps, towers, barracks or the player by swapping
 * removed entries to the end of each list and trimming the tails afterwards; it then advances all
 * objects, moves the camera and raises WIN, LOSE or ESC through ScreenEvent. Draw paints
 * everything in one sprite batch, and most state lives in public static fields that each Restart
 * replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Hackathon.GameObjects;
using Hackathon.GameObjects.Items;
using Hackathon.Utility;


namespace Hackathon.Screens
{
    class InGameScreen:Screen
    {
        public static int MaxNumberOfCreeps = 100;

        /// <summary>
        /// Selects the rush mode. Restart reads it to pick the map, music, buildings, routes and
        /// starting player, and Update reads it for both win rules, so it has to be set before
        /// Restart runs.
        /// </summary>
        public static bool Rush = false;

        /// <summary>
        /// Reassigned from Game1.keyboardControl on every Restart. Update asks it about the cheat
        /// and escape keys first and calls its Update only at the end of the frame.
        /// </summary>
        public static KeyboardControl KeyboardControl;

        // ovde cuvam poziciju ekrana, tj. gornji levi coskak kamere
        public static Vector2 ScreenPosition;

        
        // objekti koje imam u igri
        public static Player player;
        /// <summary>
        /// Live creeps. A creep whose health falls to zero or below from a player shot first pays
        /// the player, then is removed in that same frame.
        /// </summary>
        public static List<Creep> creeps;
        /// <summary>
        /// Holds every live shot from both sides. isPlayer decides whether a shot is tested against
        /// creeps and buildings or only against the player.
        /// </summary>
        public static List<Projectile> projectiles;
        public static List<Tower> towers;
        public static List<Barrack> barracks;
        private Shop shop;

        // mapa i mini mapa
        public static Map map;
        public static MiniMap miniMap;

        // control points
        public static int NumOfControlPoints;
        /// <summary>
        /// Indexed from 1 to NumOfControlPoints. Slot 0 and the spare slots past 42 are left null.
        /// </summary>
        public static ControlPoint[] ControlPoints;
        /// <summary>
        /// Adjacency matrix in which 1 marks an edge between two control points.
        /// InitializeControlPointsAndGraph mirrors it so that it is symmetric.
        /// </summary>
        public static int[,] ControlPointsGraph;
        /// <summary>
        /// For each control point, the indices of its neighbours in ascending order, built from the
        /// matrix.
        /// </summary>
        public static List<int>[] ControlPointsGraphList;

        // To be remembered -- da ne bih koristio -1 vrednosti za unistenje tornja
        public static int guardianTowers;

        // Texture za health bar
        public static Texture2D healthBlack;
        public static Texture2D healthRed;
        public static Texture2D healthGreen;

        // Bullet textures
        public static Texture2D BulletTexture;
        public static Texture2D BulletTexture01;
        public static Texture2D BulletTexture02;
        public static Texture2D BulletTexture03;
        public static Texture2D TriangleBulletTexture;
        public static Texture2D CloudBulletTexture;
        public static Texture2D TowerBulletTexture;

        // Tower textures
        public static Texture2D towerTexture;
        public static Texture2D towerGlavnaTexture;
        public static Texture2D towerOverlayTexture;

        // Barrack textures
        public static Texture2D barrackTexture;
        public static Texture2D barrackGlavniTexture;
        public static Texture2D barrackOverlayTexture;

        // Creep textures
        public static Texture2D creepTexture;
        public static Texture2D creepOverlayTexture;
        public static Texture2D cloudTexture;
        public static Texture2D cloudOverlayTexture;
        public static Texture2D bladeTexture;
        public static Texture2D bladeOverlayTexture;

        // ostalo
        public static Texture2D infoTexture;
        public static Texture2D rangeTexture;
        public static Texture2D cursorTexture;

        // Items Textures
        public static Texture2D PotionTexture;
        public static Texture2D BlasterTexture;
        public static Texture2D BootsTexture;
        public static Texture2D NecklaceTexture;
        public static Texture2D GogglesTexture;
        public static Texture2D BoosterTexture;

        // Stvaranje puteva
        private List<Path> paths1;
        /// <summary>
        /// Each of these lists holds the alternative routes given to one barrack. paths1 through
        /// paths5 go to the barracks in the order InitializeBuildings creates them.
        /// </summary>
        private List<Path> paths2;
        private List<Path> paths3;
        private List<Path> paths4;
        private List<Path> paths5;

        /// <summary>
        /// Loaded and played only in rush mode.
        /// </summary>
        private Song song;

        private StatsBar statsBar;
        private ContentManager Content;

        /// <summary>
        /// Content has to be stored before Restart runs, because Restart loads every texture, map
        /// and song through it.
        /// </summary>
        public InGameScreen(ContentManager Content, EventHandler ScreenEvent):base(ScreenEvent)
        {
            this.Content = Content;
            Restart();
        }

        /// <summary>
        /// Rebuilds a whole game in place by replacing the static lists, graph, map and player, so
        /// it can be called again to start over.
        /// </summary>
        public void Restart()
        {
            KeyboardControl = Game1.keyboardControl;
            // kreiram liste objekata
            creeps = new List<Creep>();
            towers = new List<Tower>();
            barracks = new List<Barrack>();
            projectiles = new List<Projectile>();

            // ucitam texture
            LoadTextures();

            // Order matters here. Control points must exist before InitializeCreepPaths, which
            // indexes ControlPoints. The paths must exist before InitializeBuildings, which hands
            // the path lists to each barrack. LoadTextures runs earlier still, because the
            // buildings take those textures.
            InitializeControlPointsAndGraph();

            InitializeCreepPaths();
            InitializeBuildings();

            InitializeHealthBar();

            // inicijalizacija vidokruga na (0, 0)
            ScreenPosition = new Vector2();

            // Ucitavam mapu
            if (Rush)
            {
                map = new Map(Content, @"Assets\Maps\rush", @"Assets\Maps\rush-overlay");
                miniMap = new MiniMap(Content, @"Assets\Maps\rush-minimap");

                // Music
                song = Content.Load<Song>(@"Assets\song");
                // Music plays on repeat only in rush mode; the normal map starts no song here.
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Play(song);
            }
            else
            {
                map = new Map(Content, @"Assets\Maps\mapa3", @"Assets\Maps\map2-overlay");
                miniMap = new MiniMap(Content, @"Assets\Maps\map2-minimap");
            }
            
            // Ucitavam igraca
            player = new Player(Content.Load<Texture2D>(@"Assets\Units\player_sprite"), Content.Load<Texture2D>(@"Assets\Units\player2-overlay2"));
            
            // Ucitavam shop
            shop = new Shop(Content.Load<Texture2D>(@"Assets\shop"));

            // statsbar
            statsBar = new StatsBar();

            // Rush starts the player with 500 health and max health, plus the shop items at
            // indices 1, 2 and 4. For that reason the shop has to be built before this block.
            if (Rush)
            {
                player.maxHealth = player.health = 500.0f;
                player.items.Add(shop.items[1]);
                player.items.Add(shop.items[2]);
                player.items.Add(shop.items[4]);
            }
            // Runs only after both map and player exist, since it reads their sizes and positions.
            // This lets the first Draw already use a clamped ScreenPosition.
            updateScreenPosition();
        }

        /// <summary>
        /// Inicijalizacija health bara
        /// </summary>
        private void InitializeHealthBar()
        {
            // Each health texture is a single solid pixel, so one texture can be stretched to any
            // bar size when drawn. The previous game's textures are released first.
            if (healthBlack != null)
            {
                healthBlack.Dispose();
                healthRed.Dispose();
                healthGreen.Dispose();
            }
            healthBlack = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            healthBlack.SetData<Color>(new Color[] { Color.Black });
            healthRed = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            healthRed.SetData<Color>(new Color[] { Color.Red });
            healthGreen = new Texture2D(Game1.graphics.GraphicsDevice, 1, 1);
            healthGreen.SetData<Color>(new Color[] { Color.LimeGreen });
        }

        /// <summary>
        /// Ovde ucitavam teksture
        /// </summary>
        private void LoadTextures()
        {
            // Tower textures
            towerTexture = Content.Load<Texture2D>(@"Assets\tower_sprite");
            // These static texture fields are read by InitializeBuildings and by the collision
            // checks in Update, which compare against towerGlavnaTexture and barrackGlavniTexture.
            // They must therefore be loaded before any building is created.
            towerOverlayTexture = Content.Load<Texture2D>(@"Assets\tower");
            towerGlavnaTexture = Content.Load<Texture2D>(@"Assets\tower_glavna_sprite");

            // Barrack textures
            barrackTexture = Content.Load<Texture2D>(@"Assets\barrack");
            barrackOverlayTexture = Content.Load<Texture2D>(@"Assets\barrack-overlay");
            barrackGlavniTexture = Content.Load<Texture2D>(@"Assets\barrackGlavni");

            // Bullet textures
            BulletTexture = Content.Load<Texture2D>(@"Assets\bullet");
            BulletTexture01 = Content.Load<Texture2D>(@"Assets\bullet01");
            BulletTexture02 = Content.Load<Texture2D>(@"Assets\bullet02");
            BulletTexture03 = Content.Load<Texture2D>(@"Assets\bullet03");
            TriangleBulletTexture = Content.Load<Texture2D>(@"Assets\triangle-bullet");
            CloudBulletTexture = Content.Load<Texture2D>(@"Assets\cloud-bullet");
            TowerBulletTexture = Content.Load<Texture2D>(@"Assets\tower-bullet");

            //creeps
            creepTexture = Content.Load<Texture2D>(@"Assets\Units\4way-sprite");
            creepOverlayTexture = Content.Load<Texture2D>(@"Assets\Units\4way-overlay");

            cloudTexture = Content.Load<Texture2D>(@"Assets\Units\cloud-sprite");
            cloudOverlayTexture = Content.Load<Texture2D>(@"Assets\Units\cloud-sprite-overlay");

            bladeTexture = Content.Load<Texture2D>(@"Assets\Units\blade-sprite");
            bladeOverlayTexture = Content.Load<Texture2D>(@"Assets\Units\blade-sprite-overlay");

            infoTexture = Content.Load<Texture2D>(@"Assets\info-bar");
            rangeTexture = Content.Load<Texture2D>(@"Assets\range");
            cursorTexture = Content.Load<Texture2D>(@"Assets\kursor");

            // Items textures
            PotionTexture = Content.Load<Texture2D>(@"Assets\1");
            BlasterTexture = Content.Load<Texture2D>(@"Assets\2");
            BootsTexture = Content.Load<Texture2D>(@"Assets\3");
            NecklaceTexture = Content.Load<Texture2D>(@"Assets\4");
            GogglesTexture = Content.Load<Texture2D>(@"Assets\5");
            BoosterTexture = Content.Load<Texture2D>(@"Assets\6");
        }

        /// <summary>
        /// Ovde kreiram tornjeve i kazarne
        /// </summary>
        private void InitializeBuildings()
        {
            // Rush places eight barracks at the map corners and edge midpoints, all on paths1,
            // which holds a single route in rush mode. It returns before any tower is made, so the
            // towers list stays empty.
            if (Rush)
            {
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(50f, 50f), paths1, 2000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(1900f, 50f), paths1, 1000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(3800f, 50f), paths1, 2000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(50f, 1900f), paths1, 1000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(3800f, 1900f), paths1, 1000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(50f, 3800f), paths1, 2000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(1900f, 3800f), paths1, 1000));
                barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(3800f, 3800f), paths1, 2000));
                return;
            }

            // Tornjevi
            towers.Add(new Tower(towerTexture, towerOverlayTexture, 160, 160, new Vector2(1969f, 2990f), 15, 500));
            towers.Add(new Tower(towerTexture, towerOverlayTexture, 160, 160, new Vector2(3345f, 3897f), 15, 500));

            // These four towers, built with towerGlavnaTexture, guard the final barrack. When one
            // falls, Update recognises it by that texture and lowers guardianTowers.
            towers.Add(new Tower(towerGlavnaTexture, towerOverlayTexture, 160, 160, new Vector2(3220f, 275f), 15, 1500));
            towers.Add(new Tower(towerGlavnaTexture, towerOverlayTexture, 160, 160, new Vector2(3380f, 435f), 15, 1500));
            towers.Add(new Tower(towerGlavnaTexture, towerOverlayTexture, 160, 160, new Vector2(3220f, 595f), 15, 1500));
            towers.Add(new Tower(towerGlavnaTexture, towerOverlayTexture, 160, 160,  new Vector2(3060f, 435f), 15, 1500));

            // Must equal the number of towerGlavnaTexture towers above, because the final barrack
            // ignores hits until this reaches zero. It is set only on this non-rush path; rush has
            // no final barrack, so the value left over there has no effect.
            guardianTowers = 4;

            // Kazarne
            barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(1f, 1f), paths1, 500));
            barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(45f, 3800f), paths2, 500));
            barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(1673f, 2265f), paths3, 500));
            barracks.Add(new Barrack(barrackTexture, barrackOverlayTexture, 244, 244, new Vector2(3257f, 1813f), paths4, 500));

            int X = 3300;
            int Y = 515;
            // barrackGlavniTexture is passed for both textures, and Update recognises the final
            // barrack by its overlayTexture being that texture. Half the texture size is
            // subtracted with integer division so the barrack is centred on (3300, 515); a 200 by
            // 200 texture, for example, would be placed at (3200, 415).
            barracks.Add(new Barrack(barrackGlavniTexture, barrackGlavniTexture, barrackGlavniTexture.Width, barrackGlavniTexture.Height, new Vector2(X - barrackGlavniTexture.Width / 2, Y - barrackGlavniTexture.Height / 2), paths5, 5000));

        }

        /// <summary>
        /// Builds routes as ordered lists of control points. Every route in one list shares its
        /// first point: 15, 1, 21, 34 and 38 for paths1 to paths5. ControlPoints must already be
        /// filled, since each Add reads an index from it.
        /// </summary>
        private void InitializeCreepPaths()
        {
            // Inicijalizacija puteva za creepove
            paths1 = new List<Path>();
            paths2 = new List<Path>();
            paths3 = new List<Path>();
            paths4 = new List<Path>();
            paths5 = new List<Path>();

            // paths1
            Path path1 = new Path();
            // Consecutive points in a route are neighbours in ControlPointsGraph. Here 15-11,
            // 11-10 and 10-5 are all listed edges.
            path1.Add(ControlPoints[15]);
            path1.Add(ControlPoints[11]);
            path1.Add(ControlPoints[10]);
            path1.Add(ControlPoints[5]);
            paths1.Add(path1);

            // In rush mode only path1 is built and the other lists stay empty; rush barracks are
            // given paths1 alone.
            if (!Rush)
            {
                Path path2 = new Path();
                path2.Add(ControlPoints[15]);
                path2.Add(ControlPoints[14]);
                path2.Add(ControlPoints[13]);
                path2.Add(ControlPoints[12]);
                path2.Add(ControlPoints[5]);
                paths1.Add(path2);

                // paths2
                Path path3 = new Path();
                path3.Add(ControlPoints[1]);
                path3.Add(ControlPoints[10]);
                path3.Add(ControlPoints[5]);
                path3.Add(ControlPoints[12]);
                paths2.Add(path3);

                Path path4 = new Path();
                path4.Add(ControlPoints[1]);
                path4.Add(ControlPoints[2]);
                path4.Add(ControlPoints[3]);
                path4.Add(ControlPoints[5]);
                path4.Add(ControlPoints[12]);
                path4.Add(ControlPoints[13]);
                path4.Add(ControlPoints[18]);
                paths2.Add(path4);

                Path path5 = new Path();
                path5.Add(ControlPoints[1]);
                path5.Add(ControlPoints[2]);
                path5.Add(ControlPoints[4]);
                path5.Add(ControlPoints[29]);
                path5.Add(ControlPoints[31]);
                paths2.Add(path5);

                Path path6 = new Path();
                path6.Add(ControlPoints[1]);
                path6.Add(ControlPoints[10]);
                path6.Add(ControlPoints[5]);
                path6.Add(ControlPoints[6]);
                path6.Add(ControlPoints[7]);
                path6.Add(ControlPoints[9]);
                paths2.Add(path6);

                // paths3
                Path path7 = new Path();
                path7.Add(ControlPoints[21]);
                path7.Add(ControlPoints[20]);
                path7.Add(ControlPoints[18]);
                path7.Add(ControlPoints[13]);
                path7.Add(ControlPoints[12]);
                path7.Add(ControlPoints[5]);
                paths3.Add(path7);

                Path path8 = new Path();
                path8.Add(ControlPoints[21]);
                path8.Add(ControlPoints[20]);
                path8.Add(ControlPoints[19]);
                path8.Add(ControlPoints[17]);
                paths3.Add(path8);

                Path path9 = new Path();
                path9.Add(ControlPoints[21]);
                path9.Add(ControlPoints[27]);
                path9.Add(ControlPoints[26]);
                path9.Add(ControlPoints[30]);
                path9.Add(ControlPoints[28]);
                path9.Add(ControlPoints[9]);
                path9.Add(ControlPoints[7]);
                path9.Add(ControlPoints[6]);
                path9.Add(ControlPoints[5]);
                paths3.Add(path9);

                Path path10 = new Path();
                path10.Add(ControlPoints[21]);
                path10.Add(ControlPoints[27]);
                path10.Add(ControlPoints[26]);
                path10.Add(ControlPoints[30]);
                path10.Add(ControlPoints[28]);
                path10.Add(ControlPoints[9]);
                path10.Add(ControlPoints[8]);
                path10.Add(ControlPoints[6]);
                path10.Add(ControlPoints[5]);
                paths3.Add(path10);

                // paths4
                Path path11 = new Path();
                path11.Add(ControlPoints[34]);
                path11.Add(ControlPoints[33]);
                path11.Add(ControlPoints[30]);
                path11.Add(ControlPoints[28]);
                path11.Add(ControlPoints[9]);
                paths4.Add(path11);

                Path path12 = new Path();
                path12.Add(ControlPoints[34]);
                path12.Add(ControlPoints[33]);
                path12.Add(ControlPoints[32]);
                path12.Add(ControlPoints[31]);
                path12.Add(ControlPoints[29]);
                path12.Add(ControlPoints[4]);
                path12.Add(ControlPoints[3]);
                path12.Add(ControlPoints[5]);
                paths4.Add(path12);

                Path path13 = new Path();
                path13.Add(ControlPoints[34]);
                path13.Add(ControlPoints[33]);
                path13.Add(ControlPoints[32]);
                path13.Add(ControlPoints[31]);
                path13.Add(ControlPoints[29]);
                path13.Add(ControlPoints[28]);
                paths4.Add(path13);

                // paths5
                Path path14 = new Path();
                path14.Add(ControlPoints[38]);
                path14.Add(ControlPoints[24]);
                path14.Add(ControlPoints[25]);
                path14.Add(ControlPoints[26]);
                path14.Add(ControlPoints[30]);
                path14.Add(ControlPoints[28]);
                paths5.Add(path14);

                Path path15 = new Path();
                path15.Add(ControlPoints[38]);
                path15.Add(ControlPoints[36]);
                path15.Add(ControlPoints[40]);
                path15.Add(ControlPoints[35]);
                path15.Add(ControlPoints[33]);
                path15.Add(ControlPoints[32]);
                path15.Add(ControlPoints[31]);
                paths5.Add(path15);
            }
        }

        /// <summary>
        /// One frame of play: input and the firing animation, projectile collisions with removal,
        /// the rush win check, updates of all objects, then the camera and keyboard state.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // rotiranje miesa
            MouseState mouseState = Mouse.GetState();
            // Draw places the cursor from Game1.MouseX and Game1.MouseY, so they are refreshed at
            // the start of each frame.
            Game1.MouseX = mouseState.X;
            Game1.MouseY = mouseState.Y;
            

            // iFrameCount doubles as a mode flag. 11 means the firing row at offset 0 with 0.1 s
            // frames, and 31 means the idle row at offset 50 with 0.08 s frames. Each branch
            // switches only when the other mode is active, so holding or releasing the button does
            // not restart the animation every frame.
            if (Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                if (player.aaSprite.iFrameCount == 31)
                {
                    player.aaSprite.iFrameCount = 11;
                    player.aaSprite.iFrameOffsetY = 0;
                    player.aaSprite.Frame = 0;
                    player.aaSprite.FrameLength = 0.1f;
                }
            }
            else
            {
                if (player.aaSprite.iFrameCount == 11)
                {
                    player.aaSprite.iFrameOffsetY = 50;
                    player.aaSprite.iFrameCount = 31;
                    player.aaSprite.Frame = 0;
                    player.aaSprite.FrameLength = 0.08f;
                }
            }


            // Pucanje igraca
            if (gameTime.TotalGameTime.TotalSeconds - lastClick > player.getFiringSpeed())
            {
                // A shot is fired only when more than getFiringSpeed seconds have passed since
                // lastClick. With 0.2 and a last shot at 10.0 s, for example, the next can come
                // after 10.2 s of game time. lastClick moves only when a shot is actually fired.
                if (Mouse.GetState().LeftButton == ButtonState.Pressed)
                {
                    player.Fire();
                    lastClick = gameTime.TotalGameTime.TotalSeconds;
                }
            }

            // Ovde apdejtujem projektile
            int projC;
            int creC = 0;
            int i, j, k, l;

            // These are working counts. Entries at index count and beyond are treated as removed
            // until the RemoveRange calls after the loop trim them.
            projC = projectiles.Count;
            creC = creeps.Count;
            int towC = towers.Count;
            int barC = barracks.Count;

            // Brisem iz liste sve prostige koji su istekli
            for (i = 0; i < projC; i++)
            {
                // A shot expires once its straight-line distance from startPosition exceeds range:
                // from (100, 100) to (400, 500) is 500, so a range of 450 removes it. Removal
                // copies the last live entry into slot i, shrinks projC and steps i back so the loop
                // rechecks slot i. With projC 5 and slot 2 expired, slot 2 gets projectile 4, projC
                // becomes 4, and slot 2 is tested again.
                if ((projectiles[i].position - projectiles[i].startPosition).Length() > projectiles[i].range)
                {
                    projectiles[i--] = projectiles[projC=projC-1];
                    continue;
                }
                else if (projectiles[i].position.X < 0 || projectiles[i].position.Y < 0 || projectiles[i].position.X > map.Width || projectiles[i].position.Y > map.Height)
                {
                    // A shot outside 0 to map.Width or 0 to map.Height is dropped with the same
                    // swap.
                    projectiles[i--] = projectiles[projC=projC-1];
                    continue;
                }
                else if (projectiles[i].fCollisionWithMap())
                {
                    // Only shots that passed the range and bounds tests reach the map collision
                    // test.
                    projectiles[i--] = projectiles[projC=projC-1];
                    continue;
                }

                if (i < 0) break;


                // Ovde proveravam da li je pogodio creepa, zgradu ili igraca
                if (projectiles[i].isPlayer)
                {
                    // A player shot hits at most one creep: after a hit the shot is swapped out
                    // and the loop breaks. A creep at or below zero health first pays the player
                    // through GetExperienceAndMoney and is then swapped out of creeps the same
                    // way.
                    int shot = i;
                    for (j = 0; j < creC; j++)
                    {
                        if (creeps[j].fCollisionWithProjectile(projectiles[i]))
                        {
                            creeps[j].hit(projectiles[i], gameTime);
                            projectiles[i--] = projectiles[projC=projC-1];
                            if (creeps[j].health <= 0)
                            {
                                player.GetExperienceAndMoney(creeps[j]);
                                creeps[j--] = creeps[creC=creC-1];
                                
                            }
                            break;
                        }
                    }

                    // The i == shot guard stops the building checks once a removal has stepped i
                    // back to an earlier, already handled slot, or below zero.
                    for (k = 0; k < towC && i == shot; k++)
                    {
                        if (towers[k].fCollisionWithProjectile(projectiles[i]))
                        {
                            towers[k].hit(projectiles[i], gameTime);
                            projectiles[i--] = projectiles[projC=projC-1];
                            if (towers[k].health <= 0)
                            {
                                // Only a tower drawn with towerGlavnaTexture counts as a guardian,
                                // so losing any other tower leaves the final barrack locked.
                                if (towers[k].aaSprite.t2dTexture == towerGlavnaTexture) guardianTowers--;
                                towers[k--] = towers[towC=towC-1];
                            }
                            break;
                        }
                    }

                    for (l = 0; l < barC && i == shot; l++)
                    {
                        // While any guardian tower stands, the final barrack is skipped entirely,
                        // so shots pass it without being consumed.
                        bool finalBarrack = barracks[l].overlayTexture == barrackGlavniTexture;
                        if (finalBarrack && guardianTowers > 0) continue;

                        if (barracks[l].fCollisionWithProjectile(projectiles[i]))
                        {
                            barracks[l].hit(projectiles[i], gameTime);
                            projectiles[i--] = projectiles[projC=projC-1];
                            if (barracks[l].health <= 0)
                            {
                                // Outside rush mode, destroying the final barrack raises WIN and
                                // Update returns at once, skipping the trimming and object updates
                                // for this frame.
                                if (!Rush)
                                {
                                    if (finalBarrack)
                                    {
                                        ScreenEvent.Invoke("WIN", new EventArgs());
                                        return;
                                    }
                                }
                                
                                // Any other barrack, and in rush mode every barrack, is simply
                                // swapped out when its health reaches zero.
                                barracks[l--] = barracks[barC=barC-1];
                            }
                            break;
                        }
                    }
                }
                else if (player.fCollisionWithProjectile(projectiles[i]))
                {
                    // A shot without isPlayer is tested only against the player. If the player's
                    // health drops to zero, LOSE is raised and Update returns before the shot is
                    // removed.
                    player.hit(projectiles[i], gameTime);
                    if (player.health <= 0)
                    {
                        ScreenEvent.Invoke("LOSE", new EventArgs());
                        return;
                    }
                        
                    projectiles[i--] = projectiles[projC=projC-1];
                    

                    continue;
                }
            }
            // Trims everything past the working counts. If two creeps died, creC is two less than
            // creeps.Count, and the last two slots, which only hold references already copied
            // forward, are dropped.
            projectiles.RemoveRange(projC, projectiles.Count - projC);
            creeps.RemoveRange(creC, creeps.Count - creC);
            towers.RemoveRange(towC, towers.Count - towC);
            barracks.RemoveRange(barC, barracks.Count - barC);

            
            // Rush is won only once no projectile, creep or barrack is left. Towers are not
            // counted, and rush builds none.
            if (Rush && projectiles.Count==0 && creeps.Count==0 && barracks.Count==0)
            {
                ScreenEvent.Invoke("WIN", new EventArgs());
                return;
            }

            // Apdejtujem tornjeve
            foreach (Tower tower in towers)
            {
                // Objects update only after collisions are resolved, so anything destroyed this
                // frame is already gone from the lists and gets no update.
                tower.Update(gameTime);
            }

            // Apdejtujem kazarne
            foreach (Barrack barrack in barracks)
            {
                barrack.Update(gameTime);
            }

            // Sve ostalo
            player.Update(gameTime);
            
            foreach (Creep creep in creeps)
            {
                creep.Update(gameTime);
            }

            foreach (Projectile proj in projectiles)
            {
                proj.Update(gameTime);
            }

            // The shop, stats bar, cheat keys and escape key all read input before
            // KeyboardControl.Update runs at the end of the frame.
            shop.Update(gameTime);
            statsBar.Update(gameTime);
            CheatCommandsUpdate();
            // ESC is raised without returning, so the camera and keyboard updates below still run
            // this frame.
            CheckEscapeUpdate();
            

            // Runs after player.Update so the camera follows the player's position for this frame.
            updateScreenPosition();

            KeyboardControl.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// Zbog izlaska iz session screena
        /// </summary>
        private void CheckEscapeUpdate()
        {
            if (KeyboardControl.KeyPressed(Keys.Escape))
            {
                ScreenEvent.Invoke("ESC", new EventArgs());
            }
        }

        /// <summary>
        /// Za testiranje funkcionalnosti
        /// </summary>
        private void CheatCommandsUpdate()
        {
            // M sets money to 100000, and H sets both health and max health to 100000.
            if (KeyboardControl.KeyPressed(Keys.M))
            {
                player.money = 100000;
            }
            if (KeyboardControl.KeyPressed(Keys.H))
            {
                player.maxHealth = player.health = 100000;
            }
        }

        /// <summary>
        /// Everything is drawn in one batch in call order, so later calls paint over earlier ones:
        /// map, projectiles, barracks, towers, creeps, minimap, player, stats bar, the shop when
        /// active, and the cursor last on top.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

            spriteBatch.Begin();
            
            // nacrtam mapu
            map.Draw(spriteBatch);

            // nacrtam projektile
            foreach (Projectile proj in projectiles)
            {
                proj.Draw(spriteBatch);
            }

            // nacrtam barrack
            foreach (Barrack barrack in barracks)
            {
                barrack.Draw(spriteBatch);
            }

            // nacrtam tornjeve
            foreach (Tower tower in towers)
            {
                tower.Draw(spriteBatch);
            }

            // nacrtam creepove
            foreach (Creep creep in creeps)
            {
                creep.Draw(spriteBatch);
            }

            // mini mapa
            miniMap.Draw(spriteBatch);

            player.Draw(gameTime, spriteBatch);

            // nacrtam opisnu tablu
            statsBar.Draw(spriteBatch);

            if (shop.Active)
            {
                shop.Draw(spriteBatch);
            }

            // The 22 by 22 cursor is offset by 11 on each axis so its centre sits on the mouse
            // position.
            spriteBatch.Draw(cursorTexture, new Rectangle(Game1.MouseX - 11, Game1.MouseY - 11, 22, 22), Color.White);

            spriteBatch.End();

            base.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// Ovde se azira pozicija ekrana u zavisnosti od pozicije igraca
        /// </summary>
        public static void updateScreenPosition()
        {
            // Centres the view on the player's centre, then clamps it to the map. With a 1280-wide
            // viewport and player width 50, player X 100 gives 100 - 640 + 25 = -515, which clamps
            // to 0. On a 4000-wide map, player X 3900 gives 3285, which is cut to 4000 - 1280 =
            // 2720. Because Min runs last, a map narrower than the viewport yields a negative
            // position.
            int mapWidth = map.Width;
            int mapHeight = map.Height;

            int viewportWidth = Game1.ViewportX;
            int viewportHeight = Game1.ViewportY;

            // Dohvatanje apsolutne pozicije igraca
            Vector2 absPosition = player.absolutePosition;

            ScreenPosition.X = Math.Max(0, absPosition.X - (viewportWidth >> 1) + (player.Width >> 1));
            ScreenPosition.X = Math.Min(ScreenPosition.X, mapWidth - viewportWidth);

            ScreenPosition.Y = Math.Max(0, absPosition.Y - (viewportHeight >> 1) + (player.Height >> 1));
            ScreenPosition.Y = Math.Min(ScreenPosition.Y, mapHeight - viewportHeight);
            
        }

        /// <summary>
        /// Postavljanje control pointsa i grafa; ovde se prave veze izmedju tezina
        /// </summary>
        public void InitializeControlPointsAndGraph()
        {
            NumOfControlPoints = 42;

            // Sized five past the count so indices 1 to 42 fit; slot 0 and slots 43 to 46 stay
            // null.
            ControlPoints = new ControlPoint[NumOfControlPoints+5];

            ControlPointsGraph = new int[NumOfControlPoints + 5, NumOfControlPoints + 5];

            int i, j;

            // The -1 fill covers indices 0 to 41 only, so row and column 42 stay at 0. Every later
            // pass tests for == 1, which means both -1 and 0 read as no edge.
            for(i=0; i<NumOfControlPoints; i++)
                for(j=0; j<NumOfControlPoints; j++)
                {
                    ControlPointsGraph[i, j] = -1;
                }

            // create CP

            float weight = 100.0f;

            // Every point gets the same weight of 100, and its own array index is passed as the
            // last argument.
            ControlPoints[1] = new ControlPoint(new Vector2(212, 3774), weight, 1);
            ControlPoints[2] = new ControlPoint(new Vector2(734, 3774), weight, 2);
            ControlPoints[3] = new ControlPoint(new Vector2(1148, 3432), weight, 3);
            ControlPoints[4] = new ControlPoint(new Vector2(1550, 4000), weight, 4);
            ControlPoints[5] = new ControlPoint(new Vector2(1111, 3050), weight, 5);
            ControlPoints[6] = new ControlPoint(new Vector2(1715, 3050), weight, 6);
            ControlPoints[7] = new ControlPoint(new Vector2(2050, 3305), weight, 7);
            ControlPoints[8] = new ControlPoint(new Vector2(2050, 2800), weight, 8);
            ControlPoints[9] = new ControlPoint(new Vector2(2440, 3050), weight, 9);
            ControlPoints[10] = new ControlPoint(new Vector2(120, 3050), weight, 10);
            ControlPoints[11] = new ControlPoint(new Vector2(140, 2688), weight, 11);
            ControlPoints[12] = new ControlPoint(new Vector2(1125, 1865), weight, 12);
            ControlPoints[13] = new ControlPoint(new Vector2(1120, 817), weight, 13);
            ControlPoints[14] = new ControlPoint(new Vector2(1120, 100), weight, 14);
            ControlPoints[15] = new ControlPoint(new Vector2(100, 100), weight, 15);
            ControlPoints[16] = new ControlPoint(new Vector2(1828, 160), weight, 16);
            ControlPoints[17] = new ControlPoint(new Vector2(2074, 180), weight, 17);
            ControlPoints[18] = new ControlPoint(new Vector2(1838, 755), weight, 18);
            ControlPoints[19] = new ControlPoint(new Vector2(2103, 1381), weight, 19);
            ControlPoints[20] = new ControlPoint(new Vector2(1750, 1711), weight, 20);
            ControlPoints[21] = new ControlPoint(new Vector2(1837, 2150), weight, 21);
            ControlPoints[22] = new ControlPoint(new Vector2(2809, 116), weight, 22);
            ControlPoints[23] = new ControlPoint(new Vector2(2896, 669), weight, 23);
            ControlPoints[24] = new ControlPoint(new Vector2(2829, 1238), weight, 24);
            ControlPoints[25] = new ControlPoint(new Vector2(2822, 1500), weight, 25);
            ControlPoints[26] = new ControlPoint(new Vector2(2474, 2000), weight, 26);
            ControlPoints[27] = new ControlPoint(new Vector2(2251, 2168), weight, 27);
            ControlPoints[28] = new ControlPoint(new Vector2(2760, 3105), weight, 28);
            ControlPoints[29] = new ControlPoint(new Vector2(3438, 4000), weight, 29);
            ControlPoints[30] = new ControlPoint(new Vector2(3396, 3090), weight, 30);
            ControlPoints[31] = new ControlPoint(new Vector2(4000, 4000), weight, 31);
            ControlPoints[32] = new ControlPoint(new Vector2(4000, 3100), weight, 32);
            ControlPoints[33] = new ControlPoint(new Vector2(4025, 2605), weight, 33);
            ControlPoints[34] = new ControlPoint(new Vector2(3450, 1950), weight, 34);
            ControlPoints[35] = new ControlPoint(new Vector2(3976, 1929), weight, 35);
            ControlPoints[36] = new ControlPoint(new Vector2(3977, 1222), weight, 36);
            ControlPoints[37] = new ControlPoint(new Vector2(3470, 1050), weight, 37);
            ControlPoints[38] = new ControlPoint(new Vector2(3440, 647), weight, 38);
            ControlPoints[39] = new ControlPoint(new Vector2(4000, 640), weight, 39);
            ControlPoints[40] = new ControlPoint(new Vector2(3980, 1515), weight, 40);
            ControlPoints[41] = new ControlPoint(new Vector2(3441, 129), weight, 41);
            ControlPoints[42] = new ControlPoint(new Vector2(3989, 120), weight, 42);

            // Each edge is listed once with the lower index first; the loop below mirrors it.
            ControlPointsGraph[1, 2] = 1;
            ControlPointsGraph[1, 10] = 1;
            ControlPointsGraph[2, 3] = 1;
            ControlPointsGraph[2, 4] = 1;
            ControlPointsGraph[3, 4] = 1;
            ControlPointsGraph[3, 5] = 1;
            ControlPointsGraph[4, 29] = 1;
            ControlPointsGraph[5, 6] = 1;
            ControlPointsGraph[5, 10] = 1;
            ControlPointsGraph[5, 12] = 1;
            ControlPointsGraph[6, 7] = 1;
            ControlPointsGraph[6, 8] = 1;
            ControlPointsGraph[7, 9] = 1;
            ControlPointsGraph[8, 9] = 1;
            ControlPointsGraph[9, 28] = 1;
            ControlPointsGraph[10, 11] = 1;
            ControlPointsGraph[11, 12] = 1;
            ControlPointsGraph[11, 15] = 1;
            ControlPointsGraph[12, 13] = 1;
            ControlPointsGraph[13, 14] = 1;
            ControlPointsGraph[13, 16] = 1;
            ControlPointsGraph[13, 18] = 1;
            ControlPointsGraph[14, 15] = 1;
            ControlPointsGraph[14, 16] = 1;
            ControlPointsGraph[14, 18] = 1;
            ControlPointsGraph[16, 17] = 1;
            ControlPointsGraph[16, 18] = 1;
            ControlPointsGraph[17, 18] = 1;
            ControlPointsGraph[17, 19] = 1;
            ControlPointsGraph[18, 19] = 1;
            ControlPointsGraph[18, 20] = 1;
            ControlPointsGraph[20, 21] = 1;
            ControlPointsGraph[21, 27] = 1;
            ControlPointsGraph[22, 23] = 1;
            ControlPointsGraph[22, 38] = 1;
            ControlPointsGraph[22, 40] = 1;
            ControlPointsGraph[23, 24] = 1;
            ControlPointsGraph[23, 37] = 1;
            ControlPointsGraph[23, 38] = 1;
            ControlPointsGraph[23, 40] = 1;
            ControlPointsGraph[24, 25] = 1;
            ControlPointsGraph[24, 37] = 1;
            ControlPointsGraph[24, 38] = 1;
            ControlPointsGraph[25, 26] = 1;
            ControlPointsGraph[26, 27] = 1;
            ControlPointsGraph[26, 30] = 1;
            ControlPointsGraph[28, 30] = 1;
            ControlPointsGraph[28, 29] = 1;
            ControlPointsGraph[29, 31] = 1;
            ControlPointsGraph[30, 32] = 1;
            ControlPointsGraph[30, 33] = 1;
            ControlPointsGraph[31, 32] = 1;
            ControlPointsGraph[32, 33] = 1;
            ControlPointsGraph[33, 34] = 1;
            ControlPointsGraph[33, 35] = 1;
            ControlPointsGraph[34, 35] = 1;
            ControlPointsGraph[34, 40] = 1;
            ControlPointsGraph[35, 40] = 1;
            ControlPointsGraph[36, 37] = 1;
            ControlPointsGraph[36, 38] = 1;
            ControlPointsGraph[36, 39] = 1;
            ControlPointsGraph[36, 40] = 1;
            ControlPointsGraph[37, 38] = 1;
            ControlPointsGraph[37, 39] = 1;
            ControlPointsGraph[38, 39] = 1;
            ControlPointsGraph[38, 41] = 1;
            ControlPointsGraph[38, 42] = 1;
            ControlPointsGraph[39, 41] = 1;
            ControlPointsGraph[39, 42] = 1;
            ControlPointsGraph[41, 42] = 1;

            // Mirrors every edge so the matrix is symmetric: [1, 2] = 1 also sets [2, 1] = 1.
            // Entries that are already mirrored are just set to 1 again.
            for (int ii = 1; ii <= NumOfControlPoints; ii++)
            {
                for (int jj = 1; jj <= NumOfControlPoints; jj++)
                {
                    if (ControlPointsGraph[ii, jj] == 1)
                        ControlPointsGraph[jj, ii] = 1;
                }
            }

            ControlPointsGraphList = new List<int>[NumOfControlPoints+5];
            for (int ii = 1; ii <= NumOfControlPoints; ii++)
            {
                ControlPointsGraphList[ii] = new List<int>();
                // Each row is scanned in ascending order, so the neighbour lists come out sorted.
                // Point 1 gets [2, 10], and point 5 gets [3, 6, 10, 12].
                for (int jj = 1; jj <= NumOfControlPoints; jj++) if(ControlPointsGraph[ii, jj]==1) ControlPointsGraphList[ii].Add(jj);
            }
        }

        /// <summary>
        /// Metoda koja vraca random vector unutar diapazona L do R
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static Vector2 randomVector(float left, float right)
        {
            // Both coordinates are drawn independently from the same interval, from left up to but
            // not including right. With left -10 and right 10 the range is 20, so a NextDouble of
            // 0.25 gives -10 + 5 = -5. A new Random is created on every call.
            Random rand = new Random();
            float range = right - left;
            float x = left + (float)rand.NextDouble() * range;
            float y = left + (float)rand.NextDouble() * range;
            return new Vector2(x, y);
        }

        /// <summary>
        /// Game time in seconds of the player's last shot. Restart does not reset it, so it carries
        /// over into a new game.
        /// </summary>
        public static double lastClick = 0;
        public static double firingSpeed = 0.2;
    }
}
