/*
 * Tallies how many tags of each ChannelTag kind a channel has and reduces them to one score.
 * AddTag increments the matching counter, and Brief weights the counts: Always +2, Occasionally
 * +1, Dead -2, None 0.
 */
namespace ChannelLibrary
{
    public class XmlTagBrief
    {
        private int dead;
        private int always;
        private int occasionaly;
        private int none;

        public int None
        {
            get { return none; }
            set { none = value; }
        }

        /// <summary>
        /// Example: 3 Always, 2 Occasionally and 1 Dead give 3*2 + 2 - 1*2 = 6. The score goes
        /// negative when dead tags outweigh the rest.
        /// </summary>
        public int Brief
        {
            get {return dead * -2 + always * 2 + occasionaly;}
        }

        public int Dead
        {
            get { return dead; }
            set { dead = value; }
        }

        public int Always
        {
            get { return always; }
            set { always = value; }
        }

        public int Occasionaly
        {
            get { return occasionaly; }
            set { occasionaly = value; }
        }

        /// <summary>
        /// For a TagType outside the four named values, nothing changes and the method returns
        /// false; a null tag throws.
        /// </summary>
        public bool AddTag(XmlTag tag)
        {
            switch (tag.TagType)
            {

                case ChannelTag.Always:
                    always++;
                    return true;

                case ChannelTag.None:
                    none++;
                    return true;

                case ChannelTag.Occasionally:
                    occasionaly++;
                    return true;
                case ChannelTag.Dead:
                    dead++;
                    return true;

            }
            return false;


        }

        public XmlTagBrief()
        {
            always = 0;
            dead = 0;
            occasionaly = 0;
            dead = 0;
            none = 0;
        }


    }//class
}
