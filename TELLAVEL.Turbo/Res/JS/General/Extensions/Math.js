// Math.Limit(value, min, max): the value kept between min and max (min where max is below it).
Math.Limit = function(value, min, max)
{
	return Math.max(min, Math.min(value, max));
};
