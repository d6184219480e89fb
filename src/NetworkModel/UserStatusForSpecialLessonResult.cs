/*
 * The user's money and card capacity after a special lesson, carried by ResSpecialLessonResult.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class UserStatusForSpecialLessonResult
    {
        /// <summary>
        /// ユーザー所持金額 
        /// </summary>
        [JsonField]
        public long money { get; private set; }
    
        /// <summary>
        /// カード所持可能数 
        /// </summary>
        [JsonField]
        public long cardNum { get; private set; }
    }
}
