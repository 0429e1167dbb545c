using UnityEngine;

namespace ELNOVO.util
{
    public class Utils
    {
        /// <summary>
        /// The index is the number of thousands groups, so 1 is K and 2 is M. Past the last entry
        /// an exponent is shown instead.
        /// </summary>
        static readonly string[] UNIT = { "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj" };
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// 큰 수를 단위로 줄여서 표시 (1234 -> 1.23K)
        /// </summary>
        public static string formatNumberBI(BigInteger _val)
        {
            // Below 1000 in size no unit is used. This also guarantees at least four digits for
            // the two-digit fraction below.
            if (_val < 1000 && _val > -1000)
                return _val.ToString();

            string digits = BigInteger.Abs(_val).ToString();
            int unit = (digits.Length - 1) / 3;
            int head = digits.Length - unit * 3;
            // This truncates and never rounds. 18000 has 5 digits, unit 1 and head 2, giving
            // 18.00K, and 1999 gives 1.99K.
            string text = digits.Substring(0, head) + "." + digits.Substring(head, 2);
            return (_val < 0 ? "-" : "") + text + (unit < UNIT.Length ? UNIT[unit] : "e" + unit * 3);
        }

        public static string formatNumber4(int _idx)
        {
            return _idx.ToString("D4");
        }

        /// <summary>
        /// 초 -> m:ss
        /// </summary>
        public static string formatTimeMS(int _sec)
        {
            if (_sec < 0) _sec = 0;
            // For example, 125 gives 2:05.
            return (_sec / 60) + ":" + (_sec % 60).ToString("D2");
        }

        /// <summary>
        /// min 이상 max 미만
        /// </summary>
        public static int RandomRange(int _min, int _max)
        {
            return random.Next(_min, _max);
        }

        public static GameObject LoadPrefab(GameObject _parent, string _path, Vector3 _pos)
        {
            // Resources.Load gives null for a path with no resource.
            GameObject go = Object.Instantiate(Resources.Load(_path)) as GameObject;
            go.transform.SetParent(_parent.transform);
            // This is set after parenting, so the position is relative to the parent.
            go.transform.localPosition = _pos;
            return go;
        }

        public static GameObject LoadPrefabJob(GameObject _parent, int _job, int _idx)
        {
            return LoadPrefab(_parent, "Job/Job_" + formatNumber4(_job) + "/" + formatNumber4(_idx), Vector3.zero);
        }

        public static GameObject LoadPrefabJobImg(GameObject _parent, int _job)
        {
            return LoadPrefab(_parent, "JobImg/JobImg_" + formatNumber4(_job), Vector3.zero);
        }

        public static GameObject LoadPrefabTuto(GameObject _parent, int _stage, int _sub)
        {
            return LoadPrefab(_parent, "Tuto/Tuto_" + _stage + "_" + _sub, Vector3.zero);
        }

        public static GameObject LoadPopupPrefab(GameObject _parent, string _name)
        {
            return LoadPrefab(_parent, "Popup/" + _name, Vector3.zero);
        }
    }
}
