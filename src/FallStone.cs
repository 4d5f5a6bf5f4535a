/*
 * Moves a stone straight down until the map chip just below it reads 1, then lifts it slowly back
 * to where it started and drops it again, repeating for as long as it is updated. The constructor
 * records the start position and begins in Falling. Update, called with the current Map, advances
 * one step per call and switches state. Bound gives the texture-sized rectangle used for the map
 * probe, and Draw renders the stone at its current position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game1020
{
    /// <summary>
    /// FallStone class is made
    /// </summary>
    class FallStone
    {
        //field
        Texture2D texture;
        Vector2 pos;
        Vector2 startPos;
        Vector2 vel;
        /// <summary>
        /// Falling and Ascending are driven by Update. Inactive has no case there, so a stone set
        /// to Inactive stops moving where it is.
        /// </summary>
        StoneState stoneStates;

        /// <summary>
        /// StoneStates enum
        /// </summary>
        public enum StoneState
        {
            Falling,
            Ascending,
            Inactive
        }

        //getter setter
        public StoneState StoneStates
        {
            get { return this.stoneStates; }
            set { this.stoneStates = value; }
        }

        //getter
        public Rectangle Bound
        {
            get { return new Rectangle((int)pos.X, (int)pos.Y, texture.Width, texture.Height); }
        }

        //getter
        public float PosX
        {
            get { return this.pos.X; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="newPos"></param>
        /// <param name="content"></param>
        public FallStone(Vector2 newPos, ContentManager content)
        {
            this.pos = newPos;
            this.startPos = newPos;
            texture = content.Load<Texture2D>("FallStone/FallStone");
            stoneStates = StoneState.Falling;
        }

        /// <summary>
        /// update method
        /// </summary>
        public void Update(Map map)
        {
            switch (stoneStates)
            {
                //state falling
                case StoneState.Falling:
                    // Speeds are per Update call, not scaled by game time: 8 pixels down while
                    // falling and 1 pixel up while rising. A drop of 80 pixels takes 10 calls, and
                    // the climb back takes 80.
                    vel = new Vector2(0.0f, 8);
                    this.pos += vel;

                    //stone reach under map
                    if (map.MapStruct.GetChip(Bound.Center.X, Bound.Bottom + 1) == 1)
                    {
                        this.stoneStates = StoneState.Ascending;
                    }
                    break;

                //state ascending
                case StoneState.Ascending:
                    vel = new Vector2(0.0f, -1);
                    this.pos += vel;

                    //stone reach start pos
                    if (this.pos.Y <= this.startPos.Y)
                    {
                        this.stoneStates = StoneState.Falling;
                    }
                    break;
            }
        }

        /// <summary>
        /// draw method
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, pos, Color.White);
        }
    }
}
