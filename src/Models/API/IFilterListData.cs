using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public interface IFilterListData
    {
        public string DisplayName { get; }
        public bool AreEquals(IFilterListData f);
        public object GetValue();
        protected static bool Compare<T>(T x, T y) => EqualityComparer<T>.Default.Equals(x, y);

        public static IFilterListData MakeGenericFilterData(object o)
        {
            // Uses the runtime type rather than the static object type, so T is the concrete value
            // type. AreEquals then only matches filters built from a value of that same type. A
            // null o throws here.
            Type genericType = o.GetType();
            return typeof(IFilterListData).GetMethod(nameof(MakeGenericFilterDataGeneric), BindingFlags.Public | BindingFlags.Static)
                .MakeGenericMethod(genericType)
                .Invoke(null, new[] { o }) as IFilterListData;
        }

        public static IFilterListData MakeGenericFilterDataGeneric<T>(T o)
        {
            return new FilterListData<T>() { Value = o };
        }
        public static List<IFilterListData> MakeGenericFilterDataList(List<object> objects)
        {
            if (!objects.Any())
            {
                return new List<IFilterListData>();
            }

            List<IFilterListData> list = new List<IFilterListData>();
            foreach (var o in objects)
            {
                list.Add(MakeGenericFilterData(o));
            }
            return list;
        }
    }

    public class FilterListData<T> : IFilterListData
    {
        /// <summary>
        /// Nom coté UI dans les listes avec une coche.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Complément en white space par rapport au nom dans l'UI.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Valeur du filtre appliqué pour le select BDD.
        /// </summary>
        public T Value { get; set; }
        /// <summary>
        /// Test si le filter passé est agale au filtre en cours d'utilisation.
        /// </summary>
        /// <param name="f">Filtre à comparer</param>
        /// <returns>Si le filtre est le même.</returns>
        public bool AreEquals(IFilterListData f)
        {
            // A filter with a different T never matches, even for equal numbers such as int 1 and
            // long 1.
            if (f is not FilterListData<T> filter)
            {
                return false;
            }
            // The default comparer uses IEquatable or an Equals override, otherwise reference
            // equality.
            return IFilterListData.Compare<T>(Value, filter.Value);
        }

        public object GetValue()
        {
            return Value;
        }
    }

}
