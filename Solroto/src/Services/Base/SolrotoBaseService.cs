/*
 * Stores the logger that derived services read through the protected _log field.
 */
using AbLog.Commons.Interfaces;

namespace Solroto.Services.Base
{
	public abstract class SolrotoBaseService
	{
		protected readonly IAbLog _log;

		public SolrotoBaseService(IAbLog logger)
		{
			_log = logger;
		}
	}
}
