using System.Collections.Generic;
using ToXXX.Strategies;
using Utils;

namespace jpeg.Lists
{
    /// <summary>
    /// The parameters of a run, as given on the command line.
    /// </summary>
    public class ParamDescriptorList : List<string>
    {
        /// <summary>
        /// The command-line driver: takes the arguments as the run's parameters, hands them to
        /// the conversion strategy and returns its result code.
        /// </summary>
        public ErrorCode Run(string[] args)
        {
            AddRange(args);
            var strategy = new AlgoEventStrategy();
            if (!strategy.CallParameter(this))
                return ErrorCode.GeneralError;
            return strategy.ValidateParameter(new List<Consumer>());
        }
    }

    public class ItemBase
    {
    }

    public class PropertyItemList : List<ItemBase>
    {
    }
}
