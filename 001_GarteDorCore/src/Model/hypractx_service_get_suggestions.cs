namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;
}
