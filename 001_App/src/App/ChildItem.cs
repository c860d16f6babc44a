/*
 * Plain data holder that pairs an identifier with a name through get/set properties, with no
 * validation.
 */
#pragma warning disable
using System.Runtime.CompilerServices;
using Newtonsoft.Json;


namespace App { 
internal sealed class ChildItem
{
private string id;private string name;public string Id
{get{return id;}set{id = value;}}public string Name
{get{return name;}set{name = value;}}public ChildItem
()
{
}}}
#pragma warning restore
