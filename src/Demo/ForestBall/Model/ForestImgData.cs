/*
 * Maps numeric game codes (color, banker/player/tie type, animal) to UI sprite and label name
 * strings. Each method is a switch on one integer. Most return an empty string for codes outside
 * their cases. SetYeZiSprite instead falls back to "hui", and SetAnimalBg to "huangquan".
 */
namespace Demo.ForestBall.Model
{
    class ForestImgData
    {
      public ForestImgData()
        { 
          
        }
    
      /// <summary>
      /// Handles codes 0, 1, 2 and 9. Any other value, such as 3, returns an empty string.
      /// </summary>
      public   string  SetBetSprite(int c)
      {
          string tmp = string.Empty;
          switch(c)
            {
                case 0:
                tmp = "dongwu-hongya";
                break;
                case 1:
                tmp = "dongwu-huangya";
                break;
                case 2:
                tmp = "dongwu-lvya";
                break;
                case 9:
                tmp = "zhuangxianhe";
                break;
            }
          return tmp;
        
      }
        /// <summary>
        /// Codes 0, 1 and 2 map to the three name strings. Other values give an empty string.
        /// </summary>
        public  static  string SetZXHName(int c)
      {
          string tmp = string.Empty;
          switch (c)
          {
              case 0:
                  tmp = "zhuang";
                  break;
              case 1:
                  tmp = "xian";
                  break;
              case 2:
                  tmp = "he";
                  break;
          }
          return tmp;
      }
        /// <summary>
        /// Colors 0 to 2 map to their names. Every other value, including negatives, maps to "hui".
        /// </summary>
        string SetYeZiSprite(int color)
      {
          string color1 = string.Empty;
          switch (color)
          {
              case 0:
                  color1 = "hong";
                  break;
              case 1:
                  color1 = "huang";
                  break;
              case 2:
                  color1 = "lv";
                  break;
              default:
                  color1 = "hui";
                  break;
          }
          return color1;
      }
        /// <summary>
        /// Animal codes 0 to 4. A value of 5 or more returns an empty string, which callers get as
        /// the sprite name.
        /// </summary>
        public  static  string SetAnimalSprite(int type)
      {
          string ani = string.Empty;
          switch (type)
          {
              case 0:
                  ani = "leon2";
                  break;
              case 1:
                  ani = "panda2";
                  break;
              case 2:
                  ani = "monkey2";
                  break;
              case 3:
                  ani = "rebbit2";
                  break;
              case 4:
                  ani = "dasixitu";
                  break;
          }
          return ani;
      }
        /// <summary>
        /// Initialized to "huangquan", so an unmatched value such as 7 returns the same name as
        /// case 1.
        /// </summary>
        public static string SetAnimalBg(int colorT)
      {
          string animal = "huangquan";
          switch (colorT)
          {
              case 0:
                  animal = "hongquan";
                  break;
              case 1:
                  animal = "huangquan";
                  break;
              case 2:
                  animal = "lvquan";
                  break;
              case 3:
                  animal = "dasanyuandi";
                  break;
          }
          return animal;

      }
        /// <summary>
        /// Colors 0 to 2 only. Other values give an empty string.
        /// </summary>
        public string GetLightByColor(int tmp)
        {
            string res = string.Empty;
            switch (tmp)
            {
                case 0:
                    res = "beijinghong";
                    break;
                case 1:
                    res = "beijinghuang";
                    break;
                case 2:
                    res = "beijinglv";
                    break;
            }
            return res;
        }
    }
}
